// The host's part of loading scenes: each scene's objects, built in code from the game's scripts, with the
// tags, shared objects and field links that the scripts read. Art is an empty placeholder named after its field.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Register pairs each scene name with the method that builds that scene's objects from nothing.
/// </summary>
public static class Scenes {
	public static void Register() {
		Engine.Register("Title", Title);
		Engine.Register("Base", Base);
		Engine.Register("Stage00", Stage00);
		Engine.Register("Stage01", Stage01);
		Engine.Register("Stage02", Stage02);
		Engine.Register("Ending", Ending);
		Engine.Register("Credit", Credit);
	}

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

	/// <summary>
	/// The parent is set with worldPositionStays false, and the position is then written as a local
	/// one, so it is relative to the parent. New objects start active, so SetActive only changes
	/// something when active is false.
	/// </summary>
	static GameObject Obj(string name, Vector3 position = default, Transform parent = null, bool active = true) {
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = position;
		g.SetActive(active);
		return g;
	}

	static T With<T>(string name, Vector3 position = default, Transform parent = null, bool active = true) where T : Component, new() =>
		Obj(name, position, parent, active).AddComponent<T>();

	// A trigger box, 2 high, that a player walks into.
	static T Area<T>(string name, Vector3 position, float size) where T : Component, new() {
		var g = Obj(name, position);
		// The box is size wide on x and z and 2 high, so size 4 gives 4 by 2 by 4.
		g.AddComponent<BoxCollider>().size = V(size, 2, size);
		return g.AddComponent<T>();
	}

	static void Hide(params GameObject[] objects) {
		foreach (var g in objects) g.SetActive(false);
	}

	// Each engine-typed public field the scene left empty gets a placeholder under the script's object.
	static T Fill<T>(T script) where T : Component {
		foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			// Only fields whose type comes from the engine's assembly are touched, so game-script
			// fields and numbers are left alone. A struct such as Vector3 is never null and is
			// never replaced.
			if (f.FieldType.Assembly != typeof(GameObject).Assembly) continue;
			// In a GameObject array the script already holds, only null slots are filled. Each is
			// named after the field and its index, such as Guide_Pages_0, under the script's
			// object.
			if (f.GetValue(script) is GameObject[] array) {
				for (int i = 0; i < array.Length; i++) array[i] ??= Obj(f.Name + "_" + i, parent: script.transform);
			}
			else if (f.GetValue(script) == null) f.SetValue(script, Placeholder(f.Name, f.FieldType, script.transform));
		}
		// Fields set before the call keep their values. So builders set their own links first,
		// then call Fill, then hide or adjust placeholders, which only exist after Fill. The
		// return value lets a call be chained.
		return script;
	}

	static object Placeholder(string name, Type type, Transform parent) {
		// Engine types that are neither components nor GameObject are made with their
		// parameterless constructor.
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Activator.CreateInstance(type);
		// The stub's constructor uses the type only when it is a Transform, making it the object's
		// transform. Any other component type is added by the AddComponent call below.
		var g = new GameObject(name, type);
		g.transform.SetParent(parent, false);
		if (type == typeof(GameObject)) return g;
		if (typeof(Transform).IsAssignableFrom(type)) return g.transform;
		// AddComponent is generic, so it is closed over the field's type by reflection.
		return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(g, null);
	}

	// Prefabs: templates outside the scene.
	static GameObject Effect(string name) {
		var g = Engine.Prefab(name);
		g.AddComponent<Effect_Timer>().Time = 1;
		return g;
	}

	static GameObject Enemy(string name, bool second) {
		var g = Engine.Prefab(name);
		Enemy_Base e = second ? g.AddComponent<Enemy_1>() : g.AddComponent<Enemy_0>();
		if (second) g.AddComponent<AI_Enemy_1>().Find_Distance = 10;
		else g.AddComponent<AI_Enemy_0>().Find_Distance = 10;
		e._navmeshagent = g.AddComponent<NavMeshAgent>();
		e._animation = g.AddComponent<Animation>();
		g.AddComponent<SphereCollider>();
		e.HP = 5;
		// Damege starts at the Normal_Damege of 1. Job12 sees it become the Sun_Damege of 2, at
		// speed 4, in a sun area, and return to 1 and speed 2 in shadow.
		e.Damege = e.Normal_Damege = 1;
		e.Sun_Damege = 2;
		e.Shadow_Speed = 2;
		e.Sun_Speed = 4;
		e.Shadow_AngularSpeed = 120;
		e.Sun_AngularSpeed = 240;
		e.Effect_Die = Effect("Effect_Die");
		e.Effect_Damege = Effect("Effect_Damege");
		// Fill comes last so the agent, animation and effects set above are kept.
		Fill(e);
		return g;
	}

	static void Title() {
		var root = Obj("Title_UI");
		var animation = root.AddComponent<Animation>();
		var ui = root.AddComponent<Title_UI>();
		var movie = root.AddComponent<Title_Movie>();
		// Both title scripts share one camera object, which gets its own Animation for the clips
		// Job03 checks.
		ui.MainCamera = movie.MainCamera = Obj("MainCamera", V(0, 5, -10));
		ui.MainCamera.AddComponent<Animation>();
		movie._animation = animation;
		var walker = Obj("g_StartGame_Character", active: false);
		var character = walker.AddComponent<Title_Character>();
		character._NavMeshAgent = walker.AddComponent<NavMeshAgent>();
		character.Speed = 4;
		walker.AddComponent<SphereCollider>();
		ui.g_StartGame_Character = walker;
		Fill(ui);
		Fill(movie);
		// _title and _openbattle are placeholders made by Fill, so this must follow it.
		movie._title.loop = movie._openbattle.loop = true;
		movie._title.Play();
		// Every panel, model and start-game piece begins hidden. Job01 and Job03 see clicks and
		// timers show them.
		Hide(ui.g_StartGame, ui.g_StartGame_Camera, ui.g_StartGame_Guide, ui.UI_Option, ui.UI_Credit, ui.Movie, movie.Camera,
			ui.UI_Library, ui.UI_Library_Character, ui.UI_Library_Item,
			ui.UI_Library_Character_00, ui.UI_Library_Character_01, ui.UI_Library_Character_02, ui.UI_Library_Item_00, ui.UI_Library_Item_01,
			ui.Model_Library_Character_00, ui.Model_Library_Character_01, ui.Model_Library_Character_02,
			ui.Model_Library_Item_00, ui.Model_Library_Item_01);
		// Job03's 1.5 s of forward input at the walker's Speed 4 covers 6 units, from the origin
		// to this box at z 6.
		var start = Area<Title_Game>("Title_Game", V(0, 0, 6), 3);
		start.g_StartGame_Guide = ui.g_StartGame_Guide;
		start._title_ui = ui;
		start._anima = animation;
	}

	static void Base() {
		var manager = Obj("GameManeger");
		manager.tag = "GameManeger";
		// UI_Maneger first, so that a click on ReStart reaches the menu's button.
		var ui = manager.AddComponent<UI_Maneger>();
		var game = manager.AddComponent<Game_Maneger>();
		ui._gamemaneger = game;
		game._ui_maneger = ui;

		var player = Obj("Character");
		var character = player.AddComponent<Character>();
		character._navmeshagent = player.AddComponent<NavMeshAgent>();
		player.AddComponent<SphereCollider>();
		// Job05's HP of 6 shows as a bar scale of 0.6 (6 / 10). After a restart, Job13 finds HP
		// back at 10.
		character.MaxHP = character.HP = 10;
		// Most test distances come from this: one second of forward input moves 5 units.
		character.Speed = 5;
		character.Fire_Time = 0.5f;
		// The camera hangs from Camera_Axis under the player, so it moves with the player. Job04
		// finds its local position equal to the stage's CameraSet_Position.
		character.Camera_Axis = Obj("Camera_Axis", parent: player.transform).transform;
		character.Camera = Obj("Camera", parent: character.Camera_Axis);
		character.Camera.tag = "Wall";
		character.Camera.AddComponent<CameraPoint>().alpha = 0.3f;
		character.Camera.AddComponent<SphereCollider>();
		character.Fire_Point = Obj("Fire_Point", V(0, 0, 1), player.transform).transform;
		character._base = With<MeshRenderer>("Base", parent: player.transform);
		character._base.gameObject.AddComponent<SoftingLayer>();

		var ball = Engine.Prefab("FireBall");
		var fireBall = ball.AddComponent<FireBall>();
		fireBall.DestoryTime = 3;
		fireBall.Speed = 10;
		ball.AddComponent<SphereCollider>().radius = 0.3f;
		character.FireBall = ball;

		var area = Engine.Prefab("FireArea");
		var fireArea = area.AddComponent<FireArea>();
		fireArea.DestoryTime = 3;
		fireArea._SphereCollider = area.AddComponent<SphereCollider>();
		// This is the normal radius. Job11 sees it become 3 inside the Fire_Area.
		fireArea._SphereCollider.radius = 1.5f;
		Fill(fireArea);
		character.FireArea = area;

		Fill(character);
		// UI_GameOver exists only after Fill(character). Job13 expects it shown on death.
		Hide(character.UI_GameOver);
		game.Character = player;
		Fill(ui);
		Fill(game);
		// The image effect is a Fill placeholder too. It starts off, and Job17 sees it on only
		// while the pause menu is open.
		ui.imageeffct.enabled = false;
		// Guides and sun dials begin hidden and are shown by the scripts; for example, Job04 sees
		// Guide_Battle during the first 20 s of Stage01.
		Hide(ui.Menu, ui.Loading, ui.Guide_Bridge, ui.Guide_Warp, ui.Guide_Move, ui.Guide_Sun, ui.Guide_Battle,
			ui.UI_Sun_55, ui.UI_Sun_90, ui.UI_Sun_125);
		With<Camera_Control>("Camera_Control", V(0, 10, -10));
	}

	// The StageManeger object and the sun: a controller area at (-10, 0, -10); battle stages have sun areas
	// for each angle and a shadow area.
	static Stage_Maneger Stage(bool battle) {
		var g = Obj("StageManeger");
		g.tag = "StageManeger";
		var stage = g.AddComponent<Stage_Maneger>();
		// Job04 sees the player follow this flag: battle mode in Stage01, the walking model in
		// Stage00.
		stage.isBattle = battle;
		// Job04 finds the camera at this local offset, looking along Euler(25, 0, 0), which is 25
		// degrees down from forward.
		stage.CameraSet_Position = V(0, 5, -8);
		stage.CameraSet_Angle = V(25, 0, 0);
		// Point_Start, at the origin, is where Job03 and Job04 find the player when the stage
		// starts.
		stage.Point_Start = Obj("Point_Start");
		Fill(stage);
		var sun = g.AddComponent<Sun_Maneger>();
		sun.isGameManeger = sun.isCharacterFreze = sun.isSunArea = true;
		// Job06 sees the player stay frozen for this one second after a sun turn.
		sun.ChangeTime = 1;
		if (battle) {
			sun.SunArea_55 = Area<Sun_Area>("SunArea_55", V(-10, 0, 10), 6).gameObject;
			sun.SunArea_90 = Area<Sun_Area>("SunArea_90", V(10, 0, 10), 6).gameObject;
			sun.SunArea_125 = Area<Sun_Area>("SunArea_125", V(10, 0, 20), 6).gameObject;
			// Job12 warps an enemy to the 90 sun area at (10, 0, 10) and to this shadow area to
			// see the speed and damage change.
			Area<Shadow_Area>("Shadow_Area", V(10, 0, -10), 6);
		}
		// Fill must precede Hide: outside battle the three sun-area fields are still null here,
		// and only Fill gives them placeholders to hide.
		Fill(sun);
		// Only the 90 area stays active, matching the starting angle of 90 that Job06 turns to
		// 125.
		Hide(sun.SunArea_55, sun.SunArea_125);
		var controller = Fill(Area<Sun_Controller>("Sun_Controller", V(-10, 0, -10), 4));
		// The light starts off. Job06 sees it on while the player is inside this box at (-10, 0,
		// -10) and off after leaving.
		controller.Sun_Light.enabled = false;
		return stage;
	}

	static void Stage00() {
		var stage = Stage(false);
		// Only the 90 shadow stays shown. Job06 sees the 125 one replace it after pressing E.
		var shadows = Fill(With<Sun_Switch>("Sun_Switch", V(-10, 0, -16)));
		Hide(shadows.Shadow_55, shadows.Shadow_125);

		var bridge = Area<Bridge>("Bridge", V(10, 0, 0), 4);
		bridge.Speed = 1;
		// Job09 reads the Q angle of -90 as 270, since eulerAngles lies in [0, 360).
		bridge.E_Angle = 90;
		bridge.Q_Angle = -90;
		bridge.Effect_Bridge = Effect("Effect_Bridge");
		Fill(bridge);
		// Model exists only after Fill. Job09 sees this tag cleared once the bridge is used.
		bridge.Model.tag = "Bridge";

		var warp = Area<Area_Warp>("Area_Warp", V(-10, 0, 0), 4);
		// The warp starts at its own area and ends at (-10, 0, 20), where Job08 finds the player.
		warp.Start = warp.transform;
		warp.End = Obj("End", V(-10, 0, 20)).transform;
		warp.Effect_WarpIn = Effect("Effect_WarpIn");
		warp.Effect_WarpOut = Effect("Effect_WarpOut");
		Fill(warp);

		var skip = Area<Could_Skip>("Could_Skip", V(0, 0, -10), 4);
		skip.t_End = Obj("t_End", V(0, 0, -20)).transform;
		Fill(skip);

		Area<Area_Camera_Rotation>("Area_Camera_Rotation", V(10, 0, 10), 4).angle = 45;

		// With the player at (0, 0, -30), the camera's local offset (0, 5, -8) puts the camera at
		// (0, 5, -38), on this wall. There Job07 sees the wall's alpha drop to CameraPoint's 0.3.
		var wall = With<BoxCollider>("Wall", V(0, 5, -38));
		wall.size = V(4, 4, 1);
		wall.tag = "Wall";
		wall.gameObject.AddComponent<MeshRenderer>();

		// Eight seconds forward at Speed 5 reach this goal at z 40, as Job16 does.
		var goal = Area<Stage00_Goal>("Stage00_Goal", V(0, 0, 40), 4);
		goal._stage_maneger = stage;
		goal.Event_Camera = With<DepthOfFieldDeprecated>("Event_Camera", parent: goal.transform).gameObject;
		// Job16 sees the depth of field turned on once the wand message appears.
		goal.Event_Camera.GetComponent<DepthOfFieldDeprecated>().enabled = false;
		goal.Event_Wand = With<Animation>("Event_Wand", parent: goal.transform, active: false).gameObject;
		Fill(goal);
		Hide(goal.Message_WandGet);

		var guide = Fill(With<UI_Guide>("UI_Guide"));
		guide.Pages = 3;
		Hide(guide.Guide);
		// The array itself is passed as the params list, so every page slot is hidden.
		Hide(guide.Guide_Pages);
	}

	static void Stage01() {
		var stage = Stage(true);
		// _bgm is a Fill placeholder, so loop is set on the script Fill returns.
		Fill(stage.gameObject.AddComponent<Stage01>())._bgm.loop = true;
		// Job12's 1.6 s forward at Speed 5 carry the player to z 8, which triggers this area.
		// Three enemies then appear near Pop_Position (0, 0, 16).
		var pop = Area<Enemy_Pop>("Enemy_Pop", V(0, 0, 10), 4);
		// Each template is separate, even the two Enemy_0 ones, and each has its own effect
		// templates.
		pop.Pop_Enemy = new[] { Enemy("Enemy_0", false), Enemy("Enemy_1", true), Enemy("Enemy_0", false) };
		pop.Pop_Position = Obj("Pop_Position", V(0, 0, 16)).transform;
		// Inside this area Job11 sees a fire area with damage 4, radius 3, light range 20 and
		// particle size 2.
		Area<Fire_Area>("Fire_Area", V(-10, 0, 0), 4);
		var beam = Fill(With<Enemy_Beam>("Enemy_Beam", V(20, 0, 0)));
		beam.Range = 20;
		Area<Stage01_Goal>("Stage01_Goal", V(0, 0, 40), 4)._stage_maneger = stage;
	}

	static void Stage02() {
		var stage = Stage(true);
		var s2 = stage.gameObject.AddComponent<Stage02>();
		s2._stage_maneger = stage;
		s2.Enemy_00 = Enemy("Enemy_00", false);
		s2.Enemy_01 = Enemy("Enemy_01", true);
		s2.Start_Point = Obj("Start_Point", V(0, 0, 30)).transform;
		s2.End_Point_0 = Obj("End_Point_0", V(-10, 0, 30)).transform;
		s2.End_Point_1 = Obj("End_Point_1", V(0, 0, 35)).transform;
		s2.End_Point_2 = Obj("End_Point_2", V(10, 0, 30)).transform;
		s2.Event_Start = With<Animation>("Event_Start", active: false).gameObject;
		s2.Event_End = With<Animation>("Event_End", active: false).gameObject;

		// The boss starts inactive. Job15 finds it active once the count of dead plus living
		// enemies passes 5.
		var boss = Obj("Enemy_Balor", V(0, 0, 40), active: false);
		boss.AddComponent<SphereCollider>().radius = 2;
		var balor = boss.AddComponent<Enemy_Balor>();
		balor._animation = boss.AddComponent<Animation>();
		// Job15 sets HP to 150, 100, 50 and 0 to step through Move_01 to Move_03 and then Die.
		balor.HP = 200;
		balor.HitPoint = Obj("HitPoint", V(0, 2, 0), boss.transform).transform;
		balor.Point = Obj("Point", V(0, 5, 30)).transform;
		balor.Effect_Damege = Effect("Effect_Damege");
		var cloud = Engine.Prefab("Cloud");
		var colud = cloud.AddComponent<Stage02_Colud>();
		colud._animation = cloud.AddComponent<Animation>();
		cloud.AddComponent<MeshRenderer>();
		// Job14 sees this cloud's renderer cast shadows only while the camera is inside it.
		cloud.AddComponent<BoxCollider>().size = V(6, 1, 6);
		Fill(colud);
		balor.Cloud = cloud;
		Fill(balor);
		var under = With<Enemy_Balor_Under>("Under", V(0, -1, 0), boss.transform);
		under._enemy_balor = balor;
		under.gameObject.AddComponent<SphereCollider>().radius = 2;
		s2.Enemy_Balor = boss;
		Fill(s2);
		// Both music sources are Fill placeholders. Job15 sees _boss replace _battle at the fifth
		// enemy.
		s2._battle.loop = s2._boss.loop = true;
		Hide(s2.Event_BalorIn);
	}

	static void Ending() {
		var walker = Obj("End_Character");
		var character = walker.AddComponent<End_Character>();
		character._NavMeshAgent = walker.AddComponent<NavMeshAgent>();
		character.Speed = 4;
		walker.AddComponent<SphereCollider>();
		var goal = Area<End_Goal>("End_Goal", V(0, 0, 10), 4);
		goal._animation = goal.gameObject.AddComponent<Animation>();
		// Job19 still finds this music playing in Credit, and Job20 finds no bgm object once back
		// at Title.
		var bgm = With<AudioSource>("bgm");
		bgm.loop = true;
		bgm.Play();
		goal.bgm = bgm.gameObject;
	}

	static void Credit() {
		var g = Obj("Credit");
		var credit = g.AddComponent<Credit>();
		credit._ani = g.AddComponent<Animation>();
		// Skip starts hidden. Job20 sees it shown after five seconds.
		credit.Skip = Obj("Skip", parent: g.transform, active: false);
	}
}
