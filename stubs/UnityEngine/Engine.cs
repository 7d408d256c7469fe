// Stand-in for the Unity engine: the frame loop that a host (the example, a test) drives headless.
// Not Unity: messages, visibility, 2D triggers and gravity are only what the game's scripts need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Gravity is a fixed 9.81 downward times gravityScale, and the body only moves by its
	/// velocity. Unlike Unity's 2D physics, there is no collision response, so solid colliders
	/// never stop a falling body.
	/// </summary>
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Pending> coroutines = new List<Pending>();
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static bool loading;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>For the host: the builder of each level's scene, by level name.</summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static int frameCount { get; private set; }

		/// <summary>For the host: clears the scene and the clock, as a new program run.</summary>
		public static void Reset()
		{
			Clear();
			Time.time = 0;
			Time.timeScale = 1;
			frameCount = 0;
			Application.loadedLevelName = "";
			Application.requestedLevel = null;
			Application.quitCalled = false;
		}

		static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) DestroyObject(go);
			invokes.Clear();
			coroutines.Clear();
			touching.Clear();
			GUI.drawn.Clear();
		}

		/// <summary>For the host: loads a level now; the scene is cleared and the level's builder makes the new one.</summary>
		public static void LoadLevel(string name)
		{
			Application.requestedLevel = null;
			Clear();
			Application.loadedLevelName = name;
			Action build;
			if (!levels.TryGetValue(name, out build)) return;
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) Awaken(go);
		}

		/// <summary>For the host: queues a click at a GUI point (origin top left) for the next OnGUI.</summary>
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }

		/// <summary>For the host: runs frames for this much unscaled time.</summary>
		public static void Run(float seconds)
		{
			for (int n = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); n > 0; n--) Step();
		}

		/// <summary>For the host: one frame.</summary>
		public static void Step()
		{
			frameCount++;
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (mb.awoken && !mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start", null, false); any = true; }
			}
			if (Time.timeScale > 0) foreach (MonoBehaviour mb in Behaviours()) if (Alive(mb)) Call(mb, "FixedUpdate", null, false);
			foreach (MonoBehaviour mb in Behaviours()) if (Alive(mb)) Call(mb, "Update", null, false);
			RunPending();
			CheckVisibility();
			CheckTriggers();
			foreach (Rigidbody2D body in Active<Rigidbody2D>())
				if (!body.isKinematic)
				{
					body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
					body.transform.position = body.transform.position + (Vector3) body.velocity * Time.deltaTime;
				}
			GUI.drawn.Clear();
			GUI.enabled = true;
			foreach (MonoBehaviour mb in Behaviours()) if (Alive(mb)) Call(mb, "OnGUI", null, false);
			GUI.click = null;
			if (Application.requestedLevel != null) LoadLevel(Application.requestedLevel);
		}

		static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static List<Component> ActiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) list.AddRange(go.components);
			return list;
		}

		static List<T> Active<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in ActiveComponents()) if (c is T) list.Add((T) c);
			return list;
		}

		static List<MonoBehaviour> Behaviours() { return Active<MonoBehaviour>(); }

		internal static void Awaken(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken && go.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake", null, false); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		internal static void StopCoroutines(GameObject go)
		{
			// The argument is ignored. Every coroutine whose owner is no longer active in the
			// hierarchy is dropped, which includes those of the object just deactivated.
			coroutines.RemoveAll(p => !p.owner.gameObject.activeInHierarchy);
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (!(o is Component)) continue;
				foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					Object value = f.GetValue(o) as Object;
					if (!ReferenceEquals(value, null) && map.ContainsKey(value)) f.SetValue(o, map[value]);
				}
			}
			Awaken(copy);
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.SetActiveQuietly(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component cc = (Component) Activator.CreateInstance(c.GetType(), true);
				// Only public instance fields are copied, and by reference, so a list or array is
				// shared with the original. Unity copies serialized fields, including private ones
				// marked for serialization, and gives the copy its own lists and arrays.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(cc, f.GetValue(c));
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Call(c, method, value, hasValue);
		}

		static MethodInfo Find(Type type, string name, int parameters)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, parameters), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[(type, name, parameters)] = found;
			return found;
		}

		internal static void Call(Component c, string name, object value, bool hasValue)
		{
			MethodInfo m = Find(c.GetType(), name, hasValue ? 1 : 0);
			if (m == null && hasValue) m = Find(c.GetType(), name, 0);
			if (m == null) return;
			object result;
			try { result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour) c).StartCoroutine((IEnumerator) result);
		}

		internal static bool Advance(Pending p)
		{
			if (!p.routine.MoveNext()) return false;
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			// Any yield other than WaitForSeconds waits one frame, including a nested Coroutine.
			// Unity waits for a nested coroutine to finish.
			p.due = Time.time + (wait != null ? wait.seconds : 0);
			p.frame = frameCount;
			return true;
		}

		static void RunPending()
		{
			foreach (Pending p in invokes.ToArray())
			{
				if (Time.time < p.due) continue;
				invokes.Remove(p);
				if (Alive(p.owner)) Call(p.owner, p.method, null, false);
			}
			foreach (Pending p in coroutines.ToArray())
			{
				if (!coroutines.Contains(p) || Time.time < p.due || p.frame == frameCount) continue;
				if (!Advance(p)) coroutines.Remove(p);
			}
		}

		static void CheckVisibility()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			Vector3 c = cam.transform.position;
			float h = cam.orthographicSize, w = cam.aspect * h;
			// Only Camera.main's orthographic rectangle counts, and it is tested against the
			// renderer's bounds with no depth. Unity reports visibility to any camera that renders
			// the object.
			Bounds view = new Bounds(new Vector3(c.x, c.y, 0), new Vector3(w * 2, h * 2, 0));
			foreach (GameObject go in objects.ToArray())
			{
				Renderer r = go.renderer;
				if (r == null) continue;
				bool visible = go.activeInHierarchy && r.bounds.Intersects(view);
				if (visible == r.isVisible) continue;
				r.isVisible = visible;
				if (go.activeInHierarchy) go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		static void CheckTriggers()
		{
			List<Collider2D> colliders = Active<Collider2D>();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || (a.rigidbody2D == null && b.rigidbody2D == null)) continue;
					// Overlap is tested on axis-aligned bounds, not on the collider shapes as
					// Unity does.
					if (a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds)) now.Add((a, b));
				}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				a.gameObject.SendMessage(message, b);
				b.gameObject.SendMessage(message, a);
			}
			foreach ((Collider2D a, Collider2D b) in touching)
				if (!now.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{
					a.gameObject.SendMessage("OnTriggerExit2D", b);
					b.gameObject.SendMessage("OnTriggerExit2D", a);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
