// Stand-in of the Unity engine (not Unity's code): time, input, screen, quality, application, scenes,
// logging, yield instructions and the inspector's attributes. The host sets the input.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		// 0.02 s of real time, scaled by timeScale.
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { E, Q, Return, Escape }

	// Down and up flags last for the frame in which the host sets them; axes are held.
	public static class Input {
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<int> mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);

		public static void SetKey(KeyCode key, bool isDown) => (isDown ? down : up).Add(key);
		public static void SetMouseButton(int button, bool isDown) => (isDown ? mouseDown : mouseUp).Add(button);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;

		internal static void Clear(bool all) {
			down.Clear(); up.Clear(); mouseDown.Clear(); mouseUp.Clear();
			if (all) axes.Clear();
		}
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public struct Resolution {
		public int width, height;
	}

	public static class Screen {
		public static bool lockCursor;
		public static bool fullScreen { get; private set; } = true;
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		// A fixed desktop size.
		public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	// Three levels: 0, 1 and 2.
	public static class QualitySettings {
		static int level = 1;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Math.Clamp(index, 0, 2);
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) => Engine.Load(name, true);
		public static AsyncOperation LoadLevelAsync(string levelName) {
			var op = new AsyncOperation { scene = levelName };
			Engine.asyncs.Add(op);
			return op;
		}
		public static void Quit() => Engine.Quit();
	}

	// Progress is 0.9 from the next frame; the scene becomes the only one on the frame after
	// allowSceneActivation is true.
	public class AsyncOperation {
		internal string scene;
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Debug {
		public static void Log(object message) => Engine.Log("log " + message);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	// Scenes are registered by name by the host.
	public static class SceneManager {
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
			Engine.Load(sceneName, mode == LoadSceneMode.Single);
	}
}
