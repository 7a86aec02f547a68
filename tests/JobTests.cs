/*
 * Acceptance tests that load the scenes built by Scenes, drive them with the same command words
 * the console accepts, and read back object state, sounds and animation queues. Timing is checked
 * by bracketing: a wait just short of the expected moment, then a second one just past it, so 9.9
 * s followed by 0.2 s pins an event to about 10 s. Expected positions come from the numbers Scenes
 * sets, chiefly the player's Speed 5, the walkers' Speed 4 and where each area sits. Some tests
 * set fields, warp agents or call scene methods directly to reach a state quickly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

// One test for each job in ../shared/JOBS.md.
public class JobTests : Play {
	[Fact]
	public void Job01_TitlePanels() {
		Load("Title");
		Run("click Option");
		Assert.True(Shown("UI_Option"));
		Assert.False(Shown("UI_Title"));
		Assert.True(Playing("Click"));
		// Clicking Option again closes its own panel before Credit opens, so each panel toggles.
		Run("click Option", "click Credit");
		Assert.False(Shown("UI_Option"));
		Assert.True(Shown("UI_Credit"));
		// Choosing character 02 after 01 leaves only 02's model shown.
		Run("click Credit", "click Library", "click Library_Character", "click Library_Character_01", "click Library_Character_02");
		Assert.True(Shown("Model_Library_Character_02"));
		Assert.False(Shown("Model_Library_Character_01"));
		Run("click Library_Item");
		Assert.False(Shown("UI_Library_Character"));
		Assert.False(Shown("Model_Library_Character_02"));
		Run("click Library_Item_01");
		// The item model spins: one second later its yaw has grown by 15 degrees.
		float yaw = Find("Model_Library_Item_01").transform.eulerAngles.y;
		Run("wait 1");
		Near(yaw + 15, Find("Model_Library_Item_01").transform.eulerAngles.y);
		Run("click Library_Item_00");
		Assert.False(Shown("Model_Library_Item_01"));
		Assert.True(Shown("UI_Library_Item_00"));
		Run("click Quit");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void Job02_TitleOptions() {
		Load("Title");
		// false gives a 1820 by 980 window and true gives 1920 by 1080 full screen, each with its
		// own check mark.
		Run("click Switch_FullScreen false");
		Assert.Equal((1820, 980, false), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.True(Shown("Check_Window"));
		Assert.False(Shown("Check_FullScreen"));
		Run("click Switch_FullScreen true");
		Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.True(Shown("Check_FullScreen"));
		string[] buttons = { "Simple", "Normal", "High" };
		for (int level = 0; level < 3; level++) {
			Run("click Switch_Quality_" + buttons[level]);
			Assert.Equal(level, QualitySettings.GetQualityLevel());
			// Exactly one QualityCheck mark is shown, the one for the chosen level.
			for (int i = 0; i < 3; i++) Assert.Equal(i == level, Shown("QualityCheck_" + i));
		}
		var ui = Find<Title_UI>();
		// Slider values reach the mixer unchanged after a short wait.
		Run("slider Slider_Master -5", "slider Slider_BGM -10", "slider Slider_SE -15", "wait 0.02");
		// Using & rather than && runs all three GetFloat calls, so every out variable is assigned
		// before it is compared.
		Assert.True(ui.mixer.GetFloat("VolumeMaster", out var master) & ui.mixer.GetFloat("VolumeBGM", out var bgm) & ui.mixer.GetFloat("VolumeSE", out var se));
		Assert.Equal((-5f, -10f, -15f), (master, bgm, se));
	}

	[Fact]
	public void Job03_GameStart() {
		Load("Title");
		Run("click Button_GameStart");
		Assert.False(Cursor.visible);
		Assert.True(Screen.lockCursor);
		Assert.Contains("UI_Start", Clips("Title_UI"));
		Assert.Contains("TitletoOpeningGame", Clips("MainCamera"));
		// The start-game character appears between 9.9 and 10.1 s after the click, and the guide
		// three seconds after that.
		Run("wait 9.9");
		Assert.False(Shown("g_StartGame_Character"));
		Run("wait 0.2");
		Assert.True(Shown("g_StartGame") && Shown("g_StartGame_Character"));
		Assert.False(Shown("g_StartGame_Guide"));
		Run("wait 3");
		Assert.True(Shown("g_StartGame_Camera") && Shown("g_StartGame_Guide"));
		// 1.5 s forward at the walker's Speed 4 is 6 units, which brings it to the Title_Game area
		// at z 6 and hides the guide.
		Run("axis Vertical 1", "wait 1.5", "axis Vertical 0");
		Assert.False(Shown("g_StartGame_Guide"));
		Assert.Contains("OpeningGame", Clips("Title_UI"));
		// _title gives way to _openbattle between 4.5 and 4.7 s later. Stage00 loads 12.8 to 13.0
		// s after that, with the player at Point_Start.
		Run("wait 4.5");
		Assert.True(Playing("_title"));
		Run("wait 0.2");
		Assert.False(Playing("_title"));
		Assert.True(Playing("_openbattle"));
		Assert.Contains("OpeningMovie", Clips("Title_UI"));
		Run("wait 12.8");
		Assert.Equal("Title", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Stage00", Application.loadedLevelName);
		Near(Find<Stage_Maneger>().Point_Start.transform.position, Find<Character>().transform.position);
	}

	[Fact]
	public void Job04_StageStart() {
		// Loading Stage01 alone also brings in the Base objects, so UI_Maneger and the player
		// exist.
		Load("Stage01");
		var stage = Find<Stage_Maneger>();
		var player = Find<Character>();
		Assert.NotNull(Find<UI_Maneger>());
		Near(stage.Point_Start.transform.position, player.transform.position);
		Near(stage.CameraSet_Position, player.Camera.transform.localPosition);
		// Euler(25, 0, 0) turns forward (0, 0, 1) to about (0, -0.42, 0.91), the sine and cosine
		// of 25 degrees, so the camera looks down.
		Near(Quaternion.Euler(stage.CameraSet_Angle) * Vector3.forward, player.Camera.transform.forward);
		Assert.True(player.isBattle);
		Assert.False(player.WalkModel.activeSelf);
		Assert.True(Playing("_bgm"));
		// Guide_Battle shows for the first 20 s of Stage01, and Guide_Move in Stage00 for 5 s.
		Run("wait 19.9");
		Assert.True(Shown("Guide_Battle"));
		Run("wait 0.2");
		Assert.False(Shown("Guide_Battle"));
		stage.Goal();
		Run("wait 0.02");
		Assert.Equal("Stage02", Application.loadedLevelName);

		Stage00();
		Assert.False(Find<Character>().isBattle);
		Assert.True(Find<Character>().WalkModel.activeSelf);
		Run("wait 4.9");
		Assert.True(Shown("Guide_Move"));
		Run("wait 0.2");
		Assert.False(Shown("Guide_Move"));
		Find<Stage_Maneger>().Goal();
		Run("wait 0.02");
		Assert.Equal("Stage01", Application.loadedLevelName);
	}

	[Fact]
	public void Job05_Walking() {
		Stage00();
		var player = Find<Character>();
		Run("axis Vertical 1", "wait 1", "axis Vertical 0");
		// Speed 5 for one second gives 5 units along +Z.
		Near(new Vector3(0, 0, 5), player.transform.position);
		// A yaw of 90 turns forward toward +X, so one more second adds 5 on x.
		player.transform.eulerAngles = new Vector3(0, 90, 0);
		Run("axis Vertical 1", "wait 1");
		Near(new Vector3(5, 0, 5), player.transform.position);
		// The axis is still 1 here. A frozen player does not move, and neither does one behind the
		// open menu, so the position stays (5, 0, 5).
		player.isFreeze = true;
		Run("wait 1");
		player.isFreeze = false;
		Run("press Escape", "wait 1", "axis Vertical 0", "press Escape");
		Near(new Vector3(5, 0, 5), player.transform.position);
		player.HP = 6;
		Run("wait 0.02");
		// HP 6 of MaxHP 10 scales the bar to 0.6.
		Near(0.6f, player.UI_HPBar.localScale.x);
	}

	[Fact]
	public void Job06_Sun() {
		Stage00();
		var sun = Find<Sun_Maneger>();
		var controller = Find<Sun_Controller>();
		var player = Find<Character>();
		// Two seconds with both axes at -1 bring the player into the controller box at (-10, 0,
		// -10).
		Run("axis Horizontal -1", "axis Vertical -1", "wait 2", "axis Horizontal 0", "axis Vertical 0");
		Assert.True(controller.Sun_Light.enabled);
		Assert.True(Shown("Guide_Sun"));
		// E turns the sun from 90 to 125: Clock plays, the 90-to-125 clip is queued, the cube
		// turns to z 125 and the 125 shadow is shown.
		Run("press E");
		Assert.Equal(125, sun.Sun_Angle);
		Assert.True(Playing("Clock"));
		Assert.Contains("Sun_90to125", sun.Sun_Animation.queued);
		Near(125, controller.Sun_Cube.transform.eulerAngles.z);
		var shadows = Find<Sun_Switch>();
		Assert.True(shadows.Shadow_125.activeSelf);
		Assert.False(shadows.Shadow_90.activeSelf);
		Assert.True(player.isFreeze);
		// The freeze lasts the one-second ChangeTime.
		Run("wait 1");
		Assert.False(player.isFreeze);
		Near(Quaternion.Euler(new Vector3(125, -90, 90)) * Vector3.forward, sun.Sun_Light.transform.forward);
		Assert.True(sun.SunArea_125.activeSelf);
		Assert.False(sun.SunArea_90.activeSelf);
		Assert.True(Shown("UI_Sun_125"));
		Assert.False(Shown("UI_Sun_90"));
		Run("axis Horizontal 1", "wait 0.2", "axis Horizontal 0");
		Near(-10, player.transform.position.x);
		// Walking out of the box turns the light off and hides the guide.
		Run("axis Vertical 1", "wait 1", "axis Vertical 0");
		Assert.False(controller.Sun_Light.enabled);
		Assert.False(Shown("Guide_Sun"));
	}

	[Fact]
	public void Job07_Camera() {
		Stage00();
		var player = Find<Character>();
		var follower = Find<Camera_Control>().transform;
		Vector3 from = follower.position;
		Run("axis Vertical 1", "wait 1", "axis Vertical 0");
		// Camera_Control follows the player's 5-unit move.
		Near(from + new Vector3(0, 0, 5), follower.position);

		// On Area_Camera_Rotation at (10, 0, 10), the camera yaw reaches 45 between 0.28 and 0.32
		// s. Back at the origin, it returns to 0 between 0.18 and 0.22 s.
		player._navmeshagent.Warp(new Vector3(10, 0, 10));
		Run("wait 0.28");
		Near(0, player.Get_Camera_Y());
		Run("wait 0.04");
		Near(45, player.Get_Camera_Y());
		player._navmeshagent.Warp(new Vector3(0, 0, 0));
		Run("wait 0.18");
		Near(45, player.Get_Camera_Y());
		Run("wait 0.04");
		Near(0, player.Get_Camera_Y());
		// Left before the turn: the turn is cancelled.
		player._navmeshagent.Warp(new Vector3(10, 0, 10));
		Run("wait 0.04");
		player._navmeshagent.Warp(new Vector3(0, 0, 0));
		Run("wait 0.5");
		Near(0, player.Get_Camera_Y());

		var wall = Find("Wall").GetComponent<MeshRenderer>();
		// At z -30 the camera's local offset (0, 5, -8) lands on the wall at (0, 5, -38). The wall
		// fades to CameraPoint's alpha of 0.3, and returns to 1 when the player leaves.
		player._navmeshagent.Warp(new Vector3(0, 0, -30));
		Run("wait 0.02");
		Near(0.3f, wall.material.GetColor("_Color").a);
		player._navmeshagent.Warp(new Vector3(0, 0, 0));
		Run("wait 0.02");
		Near(1, wall.material.GetColor("_Color").a);
	}

	[Fact]
	public void Job08_Warp() {
		Stage00();
		var player = Find<Character>();
		// Two seconds left at Speed 5 reach the warp area at x -10.
		Run("axis Horizontal -1", "wait 2", "axis Horizontal 0");
		Assert.True(Shown("Guide_Warp"));
		Run("press E");
		Assert.True(Playing("Warp"));
		Assert.Equal(1, Count("Effect_WarpIn(Clone)"));
		// A second E during the warp starts no second effect. The player stays put until between
		// 0.7 and 0.8 s, then stands at End.
		Run("press E", "wait 0.7");
		Assert.Equal(1, Count("Effect_WarpIn(Clone)"));
		Near(-10, player.transform.position.x);
		Near(0, player.transform.position.z);
		Run("wait 0.1");
		Near(new Vector3(-10, 0, 20), player.transform.position);
		Assert.Equal(1, Count("Effect_WarpOut(Clone)"));
		Assert.False(Shown("Guide_Warp"));
	}

	[Fact]
	public void Job09_Bridge() {
		Stage00();
		var bridge = Find<Bridge>();
		Assert.False(bridge.Root.activeSelf);
		Run("axis Horizontal 1", "wait 2", "axis Horizontal 0");
		Assert.True(Shown("Guide_Bridge"));
		// E clears the obstacle and the Model's tag at once, and the effect appears within 0.3 s.
		Run("press E");
		Assert.True(bridge.SE_Bridge.isPlaying);
		Assert.False(bridge.obstacle.enabled);
		Assert.Equal("Untagged", bridge.Model.tag);
		Assert.Equal(0, Count("Effect_Bridge(Clone)"));
		Run("wait 0.3");
		Assert.Equal(1, Count("Effect_Bridge(Clone)"));
		Run("wait 2");
		// Two seconds later the bridge rests at E_Angle 90, within 1.05 degrees, and further
		// presses do not move it.
		Near(90, bridge.g_cube.eulerAngles.y, 1.05f);
		Run("press Q", "press E", "wait 1");
		Near(90, bridge.g_cube.eulerAngles.y, 1.05f);

		Stage00();
		bridge = Find<Bridge>();
		Run("axis Horizontal 1", "wait 2", "axis Horizontal 0", "press Q", "wait 4");
		// Q turns the bridge to Q_Angle -90, which eulerAngles reports as 270.
		Near(270, bridge.g_cube.eulerAngles.y, 0.01f);
		Run("press E", "wait 1");
		Near(270, bridge.g_cube.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void Job10_Skip() {
		Stage00();
		var player = Find<Character>();
		// The skip area at z -10 moves the player on to about z -13.5.
		Run("axis Vertical -1", "wait 2", "axis Vertical 0", "press E", "wait 2");
		Near(-10 - 3.5f, player.transform.position.z, 0.1f);
	}

	[Fact]
	public void Job11_PlayerAttack() {
		Load("Stage01");
		var player = Find<Character>();
		// An enemy behind the player: each ball turns and flies back to it.
		var enemy = Object.Instantiate(Find<Enemy_Pop>().Pop_Enemy[0], new Vector3(0, 0, -4), Quaternion.identity).GetComponent<Enemy_Base>();
		Run("mouse 0 down", "wait 0.02");
		Assert.Equal(1, Count("FireBall(Clone)"));
		Assert.True(player.Fire.isPlaying);
		Run("wait 0.5");
		// Holding fire for half a second takes the enemy's HP from the 5 set in Scenes down to 2.
		Assert.Equal(2, enemy.HP);
		Assert.Equal(1, Count("FireBall(Clone)"));
		Run("mouse 0 up", "wait 1");
		// A destroyed enemy compares equal to null.
		Assert.True(enemy == null);
		Assert.Equal(0, Count("FireBall(Clone)"));

		// A right-button fire area lasts about 3 s: present at 2.9 s, gone by 3.1 s, with damage
		// 2.
		Run("mouse 1 down", "wait 2.9");
		var area = Find("FireArea(Clone)").GetComponent<FireArea>();
		Assert.Equal(2, area.Damege);
		Run("wait 0.2");
		Assert.True(area == null);

		// Inside Fire_Area at x -10 the fire area is larger: damage 4, radius 3 instead of 1.5,
		// light range 20 and particle size 2.
		Run("axis Horizontal -1", "wait 2", "axis Horizontal 0", "mouse 1 down", "wait 0.02");
		area = Find("FireArea(Clone)").GetComponent<FireArea>();
		Assert.Equal((4, 3f, 20f, 2f), (area.Damege, area._SphereCollider.radius, area._light.range, area._effect.startSize));
	}

	[Fact]
	public void Job12_Enemies() {
		Load("Stage01");
		var player = Find<Character>();
		var stage = Find<Stage_Maneger>();
		// 1.6 s at Speed 5 is 8 units, enough to trigger Enemy_Pop at z 10. Three enemies appear
		// near (0, 0, 16).
		Run("axis Vertical 1", "wait 1.6", "axis Vertical 0");
		var enemies = Object.FindObjectsOfType<Enemy_Base>();
		Assert.Equal(3, enemies.Length);
		Near(new Vector3(0, 0, 16), enemies[0].transform.position, 0.2f);
		Run("wait 4");
		// Four seconds of attacks take the player from HP 10 to 7.
		Assert.Equal(7, player.HP);
		Assert.Contains("Enemy_0_Attack", enemies[0]._animation.queued);
		Assert.Contains("Enemy_1_Attack", enemies[1]._animation.queued);

		var enemy = enemies[0];
		// In the sun area at (10, 0, 10) the enemy moves at 4, deals 2 and hides its light. In the
		// shadow area at (10, 0, -10) it is back to 2 and 1, with its light shown.
		enemy._navmeshagent.Warp(new Vector3(10, 0, 10));
		Run("wait 0.04");
		Assert.Equal((4f, 2, false), (enemy._navmeshagent.speed, enemy.Damege, enemy.Light.activeSelf));
		enemy._navmeshagent.Warp(new Vector3(10, 0, -10));
		Run("wait 0.04");
		Assert.Equal((2f, 1, true), (enemy._navmeshagent.speed, enemy.Damege, enemy.Light.activeSelf));

		// Leaving and re-entering the pop area spawns no new wave.
		player._navmeshagent.Warp(new Vector3(0, 0, 0));
		Run("wait 0.02");
		player._navmeshagent.Warp(new Vector3(0, 0, 10));
		Run("wait 0.02");
		Assert.Equal(3, Object.FindObjectsOfType<Enemy_Base>().Length);
		// HP 0 destroys the enemy, counts one death and leaves one Effect_Die.
		enemy.HP = 0;
		Run("wait 0.02");
		Assert.True(enemy == null);
		Assert.Equal(1, stage.Enemy_Die_Count);
		Assert.Equal(1, Count("Effect_Die(Clone)"));

		var beam = Find<Enemy_Beam>();
		var line = beam._linerenderer.positions;
		// The beam's line runs from the beam to (20, 0, 20), and the beam faces the player.
		Near(beam.transform.position, line[0]);
		Near(new Vector3(20, 0, 20), line[1]);
		Near((player.transform.position - beam.transform.position).normalized, beam.transform.forward);
	}

	[Fact]
	public void Job13_GameOver() {
		Load("Stage01");
		var player = Find<Character>();
		Run("mouse 0 down", "wait 0.02");
		// Death stops the music, freezes the player, slows time to 0.2 and shows the game-over UI.
		player.HP = 0;
		Run("wait 0.02");
		int balls = Count("FireBall(Clone)");
		Assert.False(Playing("_bgm"));
		Assert.True(player.isFreeze);
		Assert.False(Shown("inGame"));
		Assert.True(player.UI_GameOver.activeSelf);
		Assert.True(player.GameOver.isPlaying);
		Assert.Equal(0.2f, Time.timeScale);
		Run("wait 6.2");
		// No fire ball disappears during the 6.2 s. The player is destroyed between 6.2 and 6.3 s,
		// and Stage01 reloads at normal time with HP 10.
		Assert.Equal(balls, Count("FireBall(Clone)"));
		Assert.True(player != null);
		Run("wait 0.1");
		Assert.True(player == null);
		Assert.Equal("Stage01", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(10, Find<Character>().HP);
	}

	[Fact]
	public void Job14_Boss() {
		Load("Stage02");
		Run("wait 5.5");
		var balor = Find("Enemy_Balor").GetComponent<Enemy_Balor>();
		balor.gameObject.SetActive(true);
		Run("wait 0.02");
		// Once shown, the boss counts as in shadow with its lights on. Moved into the sun area at
		// (10, 0, 10), it does not.
		Assert.True(balor.isShadow);
		Assert.True(balor.Lights.activeSelf);
		balor.transform.position = new Vector3(10, 0, 10);
		Run("wait 0.04");
		Assert.False(balor.isShadow);
		Assert.False(balor.Lights.activeSelf);
		balor.transform.position = new Vector3(10, 0, -10);
		Run("wait 0.02");
		Assert.True(balor.isShadow);
		// Each action leaves the shadow state and queues Enemy_Balor_ plus the action's name as
		// the last clip.
		foreach (var action in new[] { "Attack_00", "Move_00", "Move_01", "Move_02", "Move_03", "Die" }) {
			balor.Switch_Shadow_Area(false);
			typeof(Enemy_Balor).GetMethod(action).Invoke(balor, null);
			Assert.False(balor.isShadow);
			Assert.Equal("Enemy_Balor_" + action, balor._animation.queued.Last());
		}

		balor.transform.position = new Vector3(0, 0, 40);
		balor.Create_Cloud();
		var cloud = Find("Cloud(Clone)").GetComponent<Stage02_Colud>();
		// The cloud appears at the boss's Point (0, 5, 30) with its 90 shadow shown. After Q at
		// the controller, the 55 shadow shows instead.
		Near(balor.Point.position, cloud.transform.position);
		Assert.Contains("Move_Cloud_04_01", cloud._animation.queued);
		Run("wait 0.02");
		Assert.True(cloud.Shadow_90.activeSelf);
		balor.Switch_Shadow_Area(false);
		var player = Find<Character>();
		player._navmeshagent.Warp(new Vector3(-10, 0, -10));
		Run("wait 0.02", "press Q");
		Assert.True(cloud.Shadow_55.activeSelf);
		Assert.False(cloud.Shadow_90.activeSelf);
		Assert.False(balor.isShadow);
		var renderer = cloud.GetComponent<MeshRenderer>();
		Assert.Equal(ShadowCastingMode.On, renderer.shadowCastingMode);
		// With the camera inside the cloud, its renderer casts shadows only. Moved away, it draws
		// normally again.
		cloud.transform.position = player.Camera.transform.position;
		Run("wait 0.04");
		Assert.Equal(ShadowCastingMode.ShadowsOnly, renderer.shadowCastingMode);
		cloud.transform.position = new Vector3(0, 5, 30);
		Run("wait 0.02");
		Assert.Equal(ShadowCastingMode.On, renderer.shadowCastingMode);
	}

	[Fact]
	public void Job15_Stage02Battle() {
		Load("Stage02");
		var player = Find("Character");
		var stage = Find<Stage_Maneger>();
		var balor = Find("Enemy_Balor").GetComponent<Enemy_Balor>();
		int Enemies() => Object.FindObjectsOfType<Enemy_Base>().Length;
		Assert.False(player.activeSelf);
		Assert.False(Shown("inGame"));
		Assert.Contains("Event_Start", Clips("Event_Start"));
		Run("wait 5.5");
		Assert.True(player.activeSelf);
		Assert.True(Shown("inGame"));
		// Each gate is a running total of dead plus living enemies, and each wave is cleared once
		// its total is reached. The boss is active only past 5, which is also when _boss replaces
		// _battle.
		foreach (int gate in new[] { 2, 5, 11, 14 }) {
			Until(() => stage.Enemy_Die_Count + Enemies() == gate);
			Run("wait 3");
			Assert.Equal(gate, stage.Enemy_Die_Count + Enemies());
			Assert.Equal(gate > 5, balor.gameObject.activeSelf);
			foreach (var e in Object.FindObjectsOfType<Enemy_Base>()) e.HP = 0;
			Run("wait 0.02");
			if (gate == 5) {
				Assert.True(Playing("_boss"));
				Assert.False(Playing("_battle"));
			}
		}
		// At 151 HP no Move_01 is queued within 25 s.
		balor.HP = 151;
		Run("wait 25");
		Assert.DoesNotContain("Enemy_Balor_Move_01", balor._animation.queued);
		// Each step of 50 HP queues the next move: 150 gives Move_0(4 - 150 / 50) = Move_01, 100
		// gives Move_02, 50 gives Move_03, and 0 gives Die.
		for (int hp = 150; hp >= 0; hp -= 50) {
			balor.HP = hp;
			Until(() => balor._animation.queued.Last() == (hp > 0 ? "Enemy_Balor_Move_0" + (4 - hp / 50) : "Enemy_Balor_Die"), 15);
		}
		// The end event shows 3 s after the boss dies. Loading appears between 3.9 and 4.0 s
		// later, and Ending loads within 0.06 s.
		Run("wait 3");
		Assert.True(Shown("Event_End"));
		Assert.False(player.activeSelf);
		Assert.Contains("Event_Clear", Clips("Event_End"));
		Run("wait 3.9");
		Assert.False(Shown("Loading"));
		Run("wait 0.1");
		Assert.True(Shown("Loading"));
		Run("wait 0.06");
		Assert.Equal("Ending", Application.loadedLevelName);
	}

	[Fact]
	public void Job16_StageGoals() {
		Stage00();
		var player = Find("Character");
		var goal = Find<Stage00_Goal>();
		// Eight seconds at Speed 5 reach Stage00_Goal at z 40, which hides the player and starts
		// the wand event.
		Run("axis Vertical 1", "wait 8", "axis Vertical 0");
		Assert.False(player.activeSelf);
		Assert.False(Shown("inGame"));
		Assert.True(goal.Event_Wand.activeSelf);
		Assert.False(goal.Goal_Wand.activeSelf);
		Assert.Contains("Wand_Get", Clips("Event_Wand"));
		// The message appears between 7.9 and 8.1 s, and the stage then waits for Return.
		Run("wait 7.9");
		Assert.False(goal.Message_WandGet.activeSelf);
		Run("wait 0.2");
		Assert.True(goal.Message_WandGet.activeSelf);
		Assert.True(goal.Event_Camera.GetComponent<UnityStandardAssets.ImageEffects.DepthOfFieldDeprecated>().enabled);
		Run("wait 2");
		Assert.Equal("Stage00", Application.loadedLevelName);
		Run("press Return");
		Assert.True(goal.SE.isPlaying);
		Assert.True(Shown("Loading"));
		Run("wait 0.02");
		Assert.Equal("Stage01", Application.loadedLevelName);

		// Warping onto Stage01_Goal at (0, 0, 40) shows Loading, then loads Stage02.
		Find<Character>()._navmeshagent.Warp(new Vector3(0, 0, 40));
		Run("wait 0.02");
		Assert.True(Shown("Loading"));
		Run("wait 0.02");
		Assert.Equal("Stage02", Application.loadedLevelName);
	}

	[Fact]
	public void Job17_PauseMenu() {
		Load("Stage01");
		var player = Find<Character>();
		var ui = Find<UI_Maneger>();
		// Escape pauses the game: time scale 0, a free and visible cursor, and the menu and image
		// effect on.
		Run("press Escape");
		Assert.True(Shown("Menu"));
		Assert.True(ui.Click.isPlaying);
		Assert.True(ui.imageeffct.enabled);
		Assert.True(player.ismenu);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Cursor.visible);
		Assert.False(Screen.lockCursor);
		Assert.False(Shown("inGame"));
		// Input during the pause moves nothing, and a second Escape undoes every change.
		Run("axis Vertical 1", "wait 1", "axis Vertical 0", "press Escape");
		Near(Vector3.zero, player.transform.position);
		Assert.False(Shown("Menu") || ui.imageeffct.enabled || player.ismenu || Cursor.visible);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("inGame"));

		// ReStart reloads Stage01 at time scale 1 and destroys the old player.
		Run("press Escape", "click ReStart", "wait 0.02");
		Assert.True(player == null);
		Assert.Equal("Stage01", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Run("click Backtothetitle");
		Assert.True(Shown("Loading"));
		Run("wait 0.02");
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void Job18_Guide() {
		Load("Stage00");
		var guide = Find<UI_Guide>();
		// Stage00 opens on its guide with time stopped, and Escape cannot open the menu meanwhile.
		Assert.True(guide.Guide.activeSelf && guide.Guide_Pages[0].activeSelf);
		Assert.False(Shown("inGame"));
		Assert.Equal(0, Time.timeScale);
		Run("press Escape");
		Assert.False(Shown("Menu"));
		// Each Return plays a sound and turns a page. The third closes the guide and restores
		// time.
		Run("press Return");
		Assert.True(guide.SE.isPlaying);
		Assert.Equal(new[] { false, true, false }, guide.Guide_Pages.Select(p => p.activeSelf));
		Run("press Return");
		Assert.Equal(new[] { false, false, true }, guide.Guide_Pages.Select(p => p.activeSelf));
		Assert.True(guide.Guide.activeSelf);
		Run("press Return");
		Assert.False(guide.Guide.activeSelf);
		Assert.True(Shown("inGame"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find<Character>().ismenu);
		Run("press Escape");
		Assert.True(Shown("Menu"));
	}

	[Fact]
	public void Job19_Ending() {
		Load("Ending");
		var clips = Find("End_Goal").GetComponent<Animation>().queued;
		Assert.Equal(new[] { "Ending_Start" }, clips);
		// At Speed 4, 2 s forward, 1 s back and 1 s forward give 8 - 4 + 4 = 8 units, reaching
		// End_Goal at (0, 0, 8) and queuing Ending.
		Run("axis Vertical 1", "wait 2", "axis Vertical -1", "wait 1", "axis Vertical 1", "wait 1", "axis Vertical 0");
		Near(new Vector3(0, 0, 8), Find("End_Character").transform.position);
		Assert.Equal(new[] { "Ending_Start", "Ending" }, clips);
		// Credit loads between 9.3 and 9.5 s later, with the music still playing.
		Run("wait 9.3");
		Assert.Equal("Ending", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Credit", Application.loadedLevelName);
		Assert.True(Playing("bgm"));
	}

	[Fact]
	public void Job20_Credit() {
		Load("Ending");
		Run("click Load_Credit", "wait 0.02");
		var bgm = Find("bgm");
		Assert.Contains("Credit", Clips("Credit"));
		// Skip appears after 5 s. Escape then destroys the music and returns to Title.
		Run("wait 4.9");
		Assert.False(Shown("Skip"));
		Run("wait 0.2");
		Assert.True(Shown("Skip"));
		Run("press Escape");
		Assert.True(bgm == null);
		Run("wait 0.02");
		Assert.Equal("Title", Application.loadedLevelName);

		Load("Ending");
		// Left alone, the credits end between 94.9 and 95.1 s and leave no bgm object.
		Run("click Load_Credit", "wait 94.9");
		Assert.Equal("Credit", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(0, Count("bgm"));
	}

	[Fact]
	public void Job21_Effects() {
		Stage00();
		// A copy of an effect template lasts its Effect_Timer's 1 s: alive at 0.98 s, gone at 1.02
		// s.
		var effect = Object.Instantiate(Find<Bridge>().Effect_Bridge, Vector3.zero, Quaternion.identity);
		Run("wait 0.98");
		Assert.True(effect != null);
		Run("wait 0.04");
		Assert.True(effect == null);
		// The player's base renderer ends up on the Model sorting layer.
		Assert.Equal("Model", Find<Character>()._base.sortingLayerName);
	}
}
