// Stand-in of the Unity engine (not Unity's code): the built-in components the game's scripts use. There
// is no renderer, physics or sound: they keep the state the scripts set and read back.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	// Triggers only; a plain Collider counts as a small sphere, boxes stay axis-aligned.
	public class Collider : Behaviour {
		internal bool Overlaps(Collider o) {
			if (o is BoxCollider && this is not BoxCollider) return o.Overlaps(this);
			Vector3 p = transform.position, q = o.transform.position;
			float r = (o as SphereCollider)?.radius ?? 0.5f;
			if (this is not BoxCollider a) return Vector3.Distance(p, q) < r + ((this as SphereCollider)?.radius ?? 0.5f);
			Vector3 h = a.size / 2;
			if (o is BoxCollider b) {
				Vector3 s = h + b.size / 2;
				return Math.Abs(p.x - q.x) < s.x && Math.Abs(p.y - q.y) < s.y && Math.Abs(p.z - q.z) < s.z;
			}
			var closest = new Vector3(Math.Clamp(q.x, p.x - h.x, p.x + h.x), Math.Clamp(q.y, p.y - h.y, p.y + h.y), Math.Clamp(q.z, p.z - h.z, p.z + h.z));
			return Vector3.Distance(closest, q) < r;
		}
	}
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; }

	public class Renderer : Behaviour {
		Material mat;
		public string sortingLayerName = "Default";
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		// The renderer's own instance, made on first read.
		public Material material => mat ??= new Material();
		internal override void Copied() {
			if (mat is not null) mat = new Material { colors = new Dictionary<string, Color>(mat.colors) };
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer {
		internal readonly Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}

	public class Material : Object {
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
		public void SetColor(string name, Color value) => colors[name] = value;
		public void EnableKeyword(string keyword) { }
	}
	public class Shader : Object { }

	public class Light : Behaviour { public float range = 10; }
	public class ParticleSystem : Component { public float startSize = 1; }
	public class Animator : Behaviour { }

	// There are no clips: PlayQueued records the clip and nothing moves.
	public class Animation : Behaviour {
		internal List<string> queued = new List<string>();
		public void PlayQueued(string animation) {
			queued.Add(animation);
			Engine.Log("clip " + animation + " on " + gameObject.name);
		}
		public void Stop() { }
		internal override void Copied() => queued = new List<string>();
	}

	// There are no clips: a sound plays for 1 s of game time, a looping one until Stop.
	public class AudioSource : Behaviour {
		public bool loop;
		bool playing;
		double end;
		public bool isPlaying => playing && (loop || Engine.now + Engine.Eps < end);
		public void Play() {
			playing = true;
			end = Engine.now + 1;
			Engine.Log("sound " + gameObject.name);
		}
		public void Stop() {
			if (isPlaying) Engine.Log("sound " + gameObject.name + " stopped");
			playing = false;
		}
	}
}

namespace UnityEngine.AI {
	// The ground is one plane: every active, enabled agent is on it.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float angularSpeed = 120;
		Vector3? destination;

		public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;
		public bool Warp(Vector3 newPosition) {
			transform.position = newPosition;
			destination = null;
			return true;
		}
		public void Move(Vector3 offset) => transform.position += offset;
		public bool SetDestination(Vector3 target) {
			destination = target;
			return true;
		}
		public void Stop() => destination = null;

		// Straight toward the destination at speed until there.
		internal override void Tick() {
			if (destination is not Vector3 d) return;
			Vector3 to = d - transform.position;
			float step = speed * Time.deltaTime;
			if (to.magnitude <= step) {
				transform.position = d;
				destination = null;
			}
			else transform.position += to.normalized * step;
		}
	}
	public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.Rendering {
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Audio {
	// The mixer keeps each exposed parameter as it is set; a change of value is traced.
	public class AudioMixer : Object {
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) {
			if (!values.TryGetValue(name, out var old) || old != value)
				Engine.Log("mixer " + name + " " + value.ToString(CultureInfo.InvariantCulture));
			values[name] = value;
			return true;
		}
		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}
}

namespace UnityEngine.UI {
	public class Slider : Behaviour { public float value; }
	public class Text : Behaviour { public string text; }
}

namespace UnityStandardAssets.ImageEffects {
	// Stand-in of the Standard Assets' blur: only switched on and off.
	public class DepthOfFieldDeprecated : UnityEngine.MonoBehaviour { }
}
