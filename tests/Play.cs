/*
 * Test base that drives the game frame by frame. Load resets the engine, registers the scenes and
 * loads one. Run feeds text commands in order, and Until steps frames until a condition holds or
 * time runs out. The engine is shared static state, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start joins it: a scene from the start's registry, typed commands, frames.
public abstract class Play {
	/// <summary>
	/// Reset comes first so that nothing from an earlier test's scene survives into this one.
	/// </summary>
	protected static void Load(string scene) {
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	// Stage00 with its guide closed.
	protected static void Stage00() {
		Load("Stage00");
		Run("press Return", "press Return", "press Return");
	}

	protected static void Run(params string[] commands) {
		// Each command's result is ignored and its output is discarded.
		foreach (var c in commands) Commands.Run(c, TextWriter.Null);
	}

	protected static void Until(Func<bool> done, float seconds = 60) {
		// Steps at most seconds / Step_Time frames and stops early once done is true; if done is
		// still false at the end, the assert fails the test.
		for (int i = 0; i < seconds / Engine.Step_Time && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	/// <summary>
	/// First throws when no object has the name, so Shown, Playing and Clips also fail on a missing
	/// name.
	/// </summary>
	protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	protected static int Count(string name) => Engine.Objects.Count(o => o.name == name);
	protected static bool Shown(string name) => Find(name).activeSelf;
	protected static bool Playing(string name) => Find(name).GetComponent<AudioSource>().isPlaying;
	protected static List<string> Clips(string name) => Find(name).GetComponent<Animation>().queued;

	protected static void Near(float expected, float actual, float tolerance = 0.05f) =>
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f) =>
		Assert.InRange(Vector3.Distance(expected, actual), 0, tolerance);
}
