// Stand-in for the Unity player loop: not Unity's code. It runs the scripts' lifecycle (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, Invoke, deferred Destroy and scene
// loads, one simulated frame at a time. The example host and the tests drive it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The simulated frame length in seconds; frames never sleep.</summary>
		public const float FrameTime = 0.02f;
		public static TextWriter Out = Console.Out;
		public static event Action Resetting;
		public static string ActiveScene { get; private set; } = "";

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<GameObject> all = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(Object obj, float due)> toDestroy = new List<(Object, float)>();
		static string pendingScene;
		static int building;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine : Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public int frame;
			public float since;
		}

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		internal static void Register(GameObject go) { all.Add(go); }
		internal static IEnumerable<GameObject> Live() { return all.Where(g => !g.destroyed).ToList(); }

		/// <summary>Every scene object, active or not, in creation order.</summary>
		public static IEnumerable<GameObject> Objects() { return Live(); }

		/// <summary>Calls the named method on every script of go, as a touch sends OnMouseDown.</summary>
		public static void Send(GameObject go, string method)
		{
			foreach (Behaviour b in go.GetComponents<Behaviour>()) Call(b, method);
		}

		/// <summary>Components of go and its descendants, in tree order; activeOnly skips inactive subtrees.</summary>
		internal static List<Component> InHierarchy(GameObject go, bool activeOnly)
		{
			List<Component> list = new List<Component>();
			Collect(go.transform, activeOnly, list);
			return list;
		}

		static void Collect(Transform t, bool activeOnly, List<Component> list)
		{
			if (activeOnly && !t.gameObject.activeSelf) return;
			list.AddRange(t.gameObject.components.Where(c => !c.destroyed));
			foreach (Transform child in t.children.ToList()) Collect(child, activeOnly, list);
		}

		internal static void Added(Component c)
		{
			if (building == 0 && c.gameObject.activeInHierarchy) Activated(c);
		}

		internal static void Activated(Component c)
		{
			if (!(c is Behaviour b) || c.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Deactivated(Component c)
		{
			if (!(c is Behaviour b)) return;
			if (b.awoken && b.enabled) Call(b, "OnDisable");
			if (b is MonoBehaviour m) StopCoroutines(m);
		}

		/// <summary>Calls a lifecycle or invoked method by name, as Unity does; an exception is logged and the frame goes on.</summary>
		internal static void Call(Behaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e) { LogException(e.InnerException, b, name); }
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = found;
		}

		public static void LogException(Exception e, Object context, string where)
		{
			// Only the exception's type and message go out, through Debug.Log; Unity logs an
			// uncaught script exception as an error with its stack trace and then goes on.
			Debug.Log("Exception in " + context?.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
			return r;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines.Where(r => r.owner == (object)owner).ToList()) Finish(r);
		}

		static void Finish(Routine r)
		{
			r.done = true;
			routines.Remove(r);
		}

		static void Advance(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e)
			{
				LogException(e, r.owner, "coroutine");
				more = false;
			}
			if (!more)
			{
				Finish(r);
				return;
			}
			r.wait = r.body.Current;
			r.frame = Time.frameCount;
			r.since = Time.time;
			if (r.wait is WWW www) www.WaitUntilDone();
		}

		static bool Ready(Routine r)
		{
			switch (r.wait)
			{
				case WaitForSeconds w: return Time.time >= r.since + w.seconds - 1e-4f;
				case Coroutine c: return c.done;
				// Anything else, null included, resumes on the next frame; Unity instead runs a
				// yielded IEnumerator as a nested coroutine and resumes the caller when it ends.
				default: return Time.frameCount > r.frame;
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add((target, method, Time.time + delay));
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj is null) return;
			toDestroy.Add((obj, Time.time + delay));
		}

		/// <summary>Destroys at once: OnDisable and OnDestroy as Unity calls them at the end of a frame.</summary>
		public static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				List<Component> comps = InHierarchy(go, false);
				foreach (Component c in comps.Where(c => c.gameObject.activeInHierarchy)) Deactivated(c);
				foreach (Component c in comps) Gone(c);
				foreach (Component c in comps) c.gameObject.destroyed = true;
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
			}
			else if (obj is Component c)
			{
				if (c.gameObject.activeInHierarchy) Deactivated(c);
				Gone(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Gone(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
			if (c is MonoBehaviour m) StopCoroutines(m);
			c.destroyed = true;
		}

		/// <summary>Copies a GameObject (or a component's GameObject) with its whole tree; references inside the tree point at the copies.</summary>
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			building++;
			GameObject copy;
			try { copy = CopyTree(source, parent, map); }
			finally { building--; }
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			if (copy.activeInHierarchy)
				foreach (Component c in InHierarchy(copy, true)) Activated(c);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			copy.components.Clear();
			foreach (Component c in source.components.Where(c => !c.destroyed))
			{
				// MemberwiseClone copies every field, private and unserialized ones too, and the
				// copy shares lists and arrays with the original; Unity's Instantiate copies only
				// serialized state and gives the copy its own lists.
				Component cc = (Component)MemberwiseCopy(c);
				cc.go = copy;
				if (cc is Behaviour b) { b.awoken = false; b.started = false; }
				if (cc is Transform t) { t.children = new List<Transform>(); t.parentTransform = null; }
				copy.components.Add(cc);
				map[c] = cc;
			}
			Transform ct = copy.transform;
			Vector3 lp = ct.localPosition;
			Quaternion lr = ct.localRotation;
			if (parent != null)
			{
				ct.parentTransform = parent;
				parent.children.Add(ct);
			}
			ct.localPosition = lp;
			ct.localRotation = lr;
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, ct, map);
			return copy;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object MemberwiseCopy(object o) { return memberwiseClone.Invoke(o, null); }

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v != null && !(v is Transform && f.Name == "parentTransform") && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
				}
		}

		/// <summary>Builds a prefab: objects that no scene holds, for Instantiate and Resources.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			int first = all.Count;
			building++;
			GameObject prefab;
			try { prefab = build(); }
			finally { building--; }
			all.RemoveRange(first, all.Count - first);
			return prefab;
		}

		/// <summary>Loads a scene now: destroys all but DontDestroyOnLoad objects and builds the new one.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in Live().Where(g => g.transform.parent is null && !g.keptOnLoad)) DestroyNow(go);
			all.RemoveAll(g => g.destroyed);
			ActiveScene = name;
			if (!builders.TryGetValue(name, out Action build))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded: the example has no builder for it yet.");
				return;
			}
			int first = all.Count;
			building++;
			try { build(); }
			finally { building--; }
			foreach (GameObject go in all.Skip(first).ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList()) Activated(c);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Runs one frame: Start for new scripts, Update, due Invokes, coroutines, then destroys and scene loads.</summary>
		public static void Step()
		{
			Time.Advance(FrameTime);
			for (int pass = 0; pass < 10; pass++)
			{
				List<Behaviour> fresh = Behaviours().Where(b => !b.started && b.awoken && b.isActiveAndEnabled).ToList();
				if (fresh.Count == 0) break;
				foreach (Behaviour b in fresh)
				{
					if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (Behaviour b in Behaviours())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
			foreach (var inv in invokes.Where(i => Time.time >= i.due - 1e-4f).ToList())
			{
				invokes.Remove(inv);
				if (!inv.target.destroyed) Call(inv.target, inv.method);
			}
			foreach (Routine r in routines.ToList())
				if (!r.done && routines.Contains(r) && Ready(r)) Advance(r);
			foreach (var d in toDestroy.Where(d => Time.time >= d.due - 1e-4f).ToList())
			{
				toDestroy.Remove(d);
				DestroyNow(d.obj);
			}
			all.RemoveAll(g => g.destroyed);
			Input.EndFrame();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			return all.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>();
		}

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Forgets every object, coroutine, preference and input, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in all)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			all = new List<GameObject>();
			routines = new List<Routine>();
			invokes.Clear();
			toDestroy.Clear();
			pendingScene = null;
			ActiveScene = "";
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Application.Reset();
			Resetting?.Invoke();
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt;
			time = frameCount * dt;
		}

		internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; }
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Out.WriteLine(message); }
	}
}
