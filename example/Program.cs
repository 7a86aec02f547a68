// The start: registers the scenes, loads Title and plays frames from typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Program {
	public static void Main() {
		Engine.Trace = Console.Out;
		Scenes.Register();
		SceneManager.LoadScene("Title");
		// One frame is stepped before the first command is read, so the Title scene is already
		// running when input starts.
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// A command that throws is reported and the loop goes on. Only end of input, quit, or
			// the game quitting (Run returning false) ends the program.
			try {
				if (!Commands.Run(line, Console.Out)) break;
			}
			catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}

public static class Commands {
	// Runs one command; false once the game has ended.
	public static bool Run(string line, TextWriter output) {
		// Empty entries are dropped, so doubled spaces make no empty word. A blank line does
		// nothing and runs no frame.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		float value = 0;
		// Only the last word is tried as a number, in the invariant culture, so 0.5 parses the
		// same everywhere. Each case then checks the word count itself.
		bool number = w.Length > 1 && float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		switch (w[0]) {
		case "quit" when w.Length == 1:
			return false;
		case "wait" when w.Length == 2 && number:
			// Seconds become frames by rounding value / Step_Time. A wait under half a step, or a
			// negative one, runs no frame.
			Frames((int)Math.Round(value / Engine.Step_Time));
			break;
		// The !number guard keeps a numeric word such as 1 away from Enum.TryParse, which would
		// accept it as a raw enum value. The key is down for one frame and up for the next.
		case "press" when w.Length == 2 && !number && Enum.TryParse<KeyCode>(w[1], out var key):
			Input.SetKey(key, true);
			Frames(1);
			Input.SetKey(key, false);
			Frames(1);
			break;
		case "axis" when w.Length == 3 && (w[1] == "Horizontal" || w[1] == "Vertical") && number:
			// The axis is only stored and no frame runs. It stays until set again, which is why
			// callers set it back to 0.
			Input.SetAxis(w[1], value);
			break;
		case "mouse" when w.Length == 3 && (w[1] == "0" || w[1] == "1") && (w[2] == "down" || w[2] == "up"):
			// w[1][0] - '0' turns the checked "0" or "1" into button 0 or 1. The button stays as
			// set until the opposite command.
			Input.SetMouseButton(w[1][0] - '0', w[2] == "down");
			Frames(1);
			break;
		case "click" when w.Length == 2 || w.Length == 3:
			Click(w[1], w.Length == 3 ? w[2] : null, output);
			break;
		case "slider" when w.Length == 3 && number:
			// The first object with this name that carries a Slider is used. The value is set
			// without running a frame.
			var slider = Engine.Objects.FirstOrDefault(o => o.name == w[1] && o.GetComponent<Slider>())?.GetComponent<Slider>();
			if (slider) slider.value = value;
			else output.WriteLine("no slider named " + w[1]);
			break;
		case "show" when w.Length == 2:
			Show(w[1], output);
			break;
		default:
			output.WriteLine("unknown command: " + line);
			break;
		}
		// Runs after every command that did not throw, unknown ones included.
		Engine.TraceSettings();
		return !Engine.HasQuit;
	}

	static void Frames(int count) {
		// Stops early once the game has quit, so a long wait ends with the game.
		for (int i = 0; i < count && !Engine.HasQuit; i++) Engine.Step();
	}

	// A UI button: the public method of the game's active script that has it, with a bool or number argument.
	static void Click(string method, string arg, TextWriter output) {
		// Scripts are tried in the order FindObjectsOfType returns them, and only scripts on
		// active objects are tried. The first one that fits is called, which is why Scenes.Base
		// adds UI_Maneger before Game_Maneger.
		foreach (var script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			// Disabled scripts are skipped. So are methods declared in the engine's assembly, so
			// MonoBehaviour members such as Invoke are never taken for buttons.
			if (!script.enabled || m == null || m.DeclaringType.Assembly == typeof(MonoBehaviour).Assembly) continue;
			var parameters = m.GetParameters();
			// The parameter count must match: none without an argument, exactly one with it.
			if (parameters.Length != (arg == null ? 0 : 1)) continue;
			object[] args = null;
			if (arg != null) {
				var type = parameters[0].ParameterType;
				// A bool parameter needs true or false. Any other type takes a number parsed as a
				// double and converted, so 3 passed to an int parameter gives 3. An argument that
				// fails to parse moves on to the next script.
				if (type == typeof(bool) && bool.TryParse(arg, out var b)) args = new object[] { b };
				else if (type != typeof(bool) && double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
					args = new[] { Convert.ChangeType(d, type, CultureInfo.InvariantCulture) };
				else continue;
			}
			m.Invoke(script, args);
			return;
		}
		output.WriteLine("no active script has " + method + (arg == null ? "" : " " + arg));
	}

	static void Show(string name, TextWriter output) {
		// Every object with the name is listed, active or not.
		var found = Engine.Objects.Where(o => o.name == name).ToList();
		if (found.Count == 0) output.WriteLine("no object named " + name);
		foreach (var g in found) {
			// Components that Part does not describe give null and are left out.
			var parts = g.GetComponents<Component>().Select(Part).Where(p => p != null);
			output.WriteLine(name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + g.transform.position +
				", rotation " + g.transform.eulerAngles + string.Concat(parts.Select(p => ", " + p)));
		}
	}

	// What a player sees of a component: a script's HP, and the state of the engine's parts.
	static string Part(Component c) => c switch {
		LineRenderer l => "line " + OnOff(l) + " from " + l.GetPosition(0) + " to " + l.GetPosition(1),
		Renderer r => "alpha " + F(r.material.GetColor("_Color").a) + ", sorting layer " + r.sortingLayerName + ", shadows " + r.shadowCastingMode,
		Light l => "light " + OnOff(l) + ", range " + F(l.range),
		DepthOfFieldDeprecated b => "blur " + OnOff(b),
		ParticleSystem p => "particle size " + F(p.startSize),
		SphereCollider s => "radius " + F(s.radius),
		NavMeshAgent a => "speed " + F(a.speed),
		RectTransform t => "size " + t.localScale,
		MonoBehaviour m when m.GetType().GetField("HP") is FieldInfo hp =>
			"HP " + hp.GetValue(m) + (m.GetType().GetField("MaxHP") is FieldInfo max ? "/" + max.GetValue(m) : ""),
		_ => null
	};

	static string OnOff(Behaviour b) => b.enabled ? "on" : "off";
	/// <summary>
	/// Up to two decimals, with trailing zeros dropped: 0.3f prints 0.3 and 20f prints 20.
	/// </summary>
	static string F(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
}
