/*
 * Checks the game's rules by loading stages, feeding commands and calling components directly.
 * SunInReach and Boss build the shared starting states: Stage00 with the guide closed and the
 * player moved, and Stage02 with the boss activated.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : Play {
	/// <summary>
	/// The player is warped to (-10, 0, -10) and one short wait runs before the sun is used; the
	/// movement test measures x from this -10.
	/// </summary>
	static Sun_Maneger SunInReach() {
		Stage00();
		Find<Character>()._navmeshagent.Warp(new Vector3(-10, 0, -10));
		Run("wait 0.02");
		return Find<Sun_Maneger>();
	}

	// Stage02 with the boss entered.
	static Enemy_Balor Boss() {
		Load("Stage02");
		var balor = Find("Enemy_Balor").GetComponent<Enemy_Balor>();
		balor.gameObject.SetActive(true);
		Run("wait 0.02");
		return balor;
	}

	[Fact]
	public void Sun_RefusesStepsPastEitherEndAndBothKeysTogether() {
		var sun = SunInReach();
		// The angle moves in 35-degree steps between 55 and 125. One E reaches 125, so the second
		// E is refused, and each wait lets a change finish before the next key.
		Run("press E", "wait 1", "press E");
		Assert.Equal(125, sun.Sun_Angle);
		Assert.False(sun.isChangeing);
		Run("press Q", "wait 1", "press Q", "wait 1", "press Q");
		Assert.Equal(55, sun.Sun_Angle);
		Assert.False(sun.isChangeing);
		// Holding both keys in the same frame leaves the angle and isChangeing unchanged.
		Input.SetKey(KeyCode.E, true);
		Input.SetKey(KeyCode.Q, true);
		Engine.Step();
		Assert.Equal(55, sun.Sun_Angle);
		Assert.False(sun.isChangeing);
		Run("press E");
		Assert.Equal(90, sun.Sun_Angle);
		Assert.Contains("Sun_55to90", sun.Sun_Animation.queued);
	}

	[Fact]
	public void Player_MovesOnlyTowardPlusXAt55AndMinusXAt125() {
		SunInReach();
		var player = Find<Character>().transform;
		Run("press E", "wait 1", "axis Horizontal 1", "wait 0.2");
		// At 125 the positive axis leaves x at -10 and only the negative axis moves it, to -11; at
		// 55 it is the reverse.
		Near(-10, player.position.x);
		Run("axis Horizontal -1", "wait 0.2", "axis Horizontal 0");
		Near(-11, player.position.x);
		Run("press Q", "wait 1", "press Q", "wait 1", "axis Horizontal -1", "wait 0.2");
		Near(-11, player.position.x);
		Run("axis Horizontal 1", "wait 0.2");
		Near(-10, player.position.x);
	}

	[Fact]
	public void GetEnemy_NearestFirst_ThenTheBossHitPoint_ThenThePlayerItself() {
		Load("Stage01");
		var player = Find<Character>();
		Assert.Null(player.GetEnemy(0));
		Run("mouse 0 down", "wait 0.02", "mouse 0 up");
		// With no enemy present, GetEnemy(0) is null and the fire ball's Target falls back to the
		// player's own transform.
		Assert.Equal(player.transform, Find("FireBall(Clone)").GetComponent<FireBall>().Target);
		var prefab = Find<Enemy_Pop>().Pop_Enemy[0];
		// The near copy is 3 units from the origin and the far one 8, so index 0 is the near copy
		// and index 2 is past the list.
		var far = Object.Instantiate(prefab, new Vector3(0, 0, 8), Quaternion.identity);
		var near = Object.Instantiate(prefab, new Vector3(3, 0, 0), Quaternion.identity);
		Assert.Equal(near.transform, player.GetEnemy(0));
		Assert.Equal(far.transform, player.GetEnemy(1));
		Assert.Null(player.GetEnemy(2));

		var balor = Boss();
		// The earlier Character belongs to Stage01, so it is looked up again after the reload.
		player = Find("Character").GetComponent<Character>();
		Assert.Equal(balor.HitPoint, player.GetEnemy(0));
	}

	[Fact]
	public void Boss_TakesHitsOnlyUnshielded_AndSoundsEveryThirdHitFromTheSecondOnceTheLastHasEnded() {
		var balor = Boss();
		// Before Switch_Shadow_Area(true) every hit is blocked and HP stays at 200. The first
		// block is silent, the second sounds, and the one-second wait lets that sound end.
		balor.HPSub(2);
		Assert.Equal(200, balor.HP);
		Assert.False(balor.Audio_Block.isPlaying);
		balor.HPSub(2);
		Assert.Equal(200, balor.HP);
		Assert.True(balor.Audio_Block.isPlaying);
		Run("wait 1");
		Assert.False(balor.Audio_Block.isPlaying);
		balor.Switch_Shadow_Area(true);
		var ball = Object.Instantiate(Find("Character").GetComponent<Character>().FireBall, balor.transform.position, Quaternion.identity);
		ball.GetComponent<FireBall>().Target = balor.HitPoint;
		Run("wait 0.02");
		Assert.Equal(198, balor.HP);
		// Unity's == reports a destroyed object as null, so this checks that the ball was
		// destroyed on hitting.
		Assert.True(ball == null);
		balor.HPSub(2);
		balor.Switch_Shadow_Area(false);
		balor.HPSub(2);
		Assert.Equal(196, balor.HP);
		Assert.True(balor.Audio_Block.isPlaying);
		balor.Switch_Shadow_Area(true);
		balor.HPSub(2);
		balor.HPSub(2);
		// HP goes 200, 198, 196, 194, 192, 190 over five damaging hits; the damage sound is silent
		// after the fourth and playing after the fifth.
		Assert.False(balor.Audio_Damege.isPlaying);
		balor.HPSub(2);
		Assert.Equal(190, balor.HP);
		Assert.True(balor.Audio_Damege.isPlaying);
	}

	[Fact]
	public void FireArea_TakesHalfItsDamageFromTheBoss() {
		var balor = Boss();
		balor.Switch_Shadow_Area(true);
		Object.Instantiate(Find("Character").GetComponent<Character>().FireArea, balor.transform.position, Quaternion.identity);
		Run("wait 0.02");
		// One HP is lost here, against two from a ball or HPSub(2).
		Assert.Equal(199, balor.HP);
	}

	[Fact]
	public void Goal_DoesNothingOnAStageWithoutANextOne() {
		Load("Stage02");
		var stage = Find<Stage_Maneger>();
		stage.Goal();
		Run("wait 0.04");
		Assert.Equal("Stage02", Application.loadedLevelName);
		Assert.True(stage != null);
	}

	[Fact]
	public void Start_SaysSoForUnknownCommandsAndNames_AndChangesNothing() {
		Load("Title");
		var output = new StringWriter();
		foreach (var line in new[] { "jump", "press X", "axis Up 1", "wait soon", "show Nobody", "slider UI_Title 1", "click Fly", "click Option maybe" })
			Assert.True(Commands.Run(line, output));
		Assert.Equal(new[] { "unknown command: jump", "unknown command: press X", "unknown command: axis Up 1", "unknown command: wait soon",
			"no object named Nobody", "no slider named UI_Title", "no active script has Fly", "no active script has Option maybe", "" }, output.ToString().Split('\n'));
		Assert.True(Shown("UI_Title"));
		Assert.False(Commands.Run("quit", output));
	}
}
