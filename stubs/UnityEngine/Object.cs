// Stand-in of the Unity engine (not Unity's code): objects, game objects and components, only as far
// as the game's scripts and the host use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int ids;
		internal int id = ++ids;
		internal bool destroyed;
		public string name;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		internal Object Copy() {
			var o = (Object)MemberwiseClone();
			o.id = ++ids;
			return o;
		}

		// A deep copy of the object with its children and components; fields that point into the
		// original's hierarchy point into the copy's.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, null, map);
			foreach (var c in map.Values.OfType<Component>()) c.Relink(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Log("instantiated " + copy.name);
			Engine.AwakePending();
			return copy;
		}

		static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(parent is null ? g.name + "(Clone)" : g.name) { active = g.active, tag = g.tag };
			copy.components.Clear();
			map[g] = copy;
			foreach (var c in g.components) {
				var cc = (Component)c.Copy();
				cc.gameObject = copy;
				map[c] = cc;
				copy.components.Add(cc);
				if (cc is Transform t) {
					copy.transform = t;
					t.parentT = parent;
					t.children = new List<Transform>();
					parent?.children.Add(t);
				}
				if (cc is MonoBehaviour b) {
					b.started = false;
					Engine.toAwake.Add(b);
				}
			}
			foreach (var child in g.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.now + t));

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		// Active objects of the loaded scenes; prefabs are never found.
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept, inWorld;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		// A RectTransform among the types becomes the object's transform, as in the engine.
		public GameObject(string name = "GameObject", params Type[] components) {
			this.name = name;
			// Only the first Transform type in the list is used; any other listed type is not
			// added in this stub, unlike Unity, which adds every listed component.
			var type = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)Activator.CreateInstance(type);
			transform.gameObject = this;
			this.components.Add(transform);
			inWorld = true;
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			Engine.Log((value ? "shown " : "hidden ") + name);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) {
				Engine.toAwake.Add(b);
				Engine.AwakePending();
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in components)
				if (c is T t) return t;
			return default;
		}
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Any tag, defined or not, gives null here when no active object carries it. Unity instead
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// Run once a frame by the engine on enabled built-in components (the agent's walk).
		internal virtual void Tick() { }
		// Gives a copy its own mutable state after Instantiate.
		internal virtual void Copied() { }

		internal void Relink(Dictionary<Object, Object> map) {
			Copied();
			for (var t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
						System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					var v = f.GetValue(this);
					if (v is Object o && map.TryGetValue(o, out var to)) f.SetValue(this, to);
					else if (v is Object[] a && a.Any(e => e is not null && map.ContainsKey(e))) {
						var b = (Object[])a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b[i] is not null && map.TryGetValue(b[i], out var e)) b[i] = e;
						f.SetValue(this, b);
					}
				}
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it runs no code in this stub, unlike Unity, where enabling or
		/// disabling a behaviour calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Call(this, methodName, Engine.now + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Call(this, methodName, Engine.now + time, repeatRate));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => ReferenceEquals(c.owner, this) && c.method == methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(c => ReferenceEquals(c.owner, this) && c.method == methodName);
		public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, (System.Collections.IEnumerator)Engine.Send(this, methodName));
		public static void print(object message) => Debug.Log(message);
	}
}
