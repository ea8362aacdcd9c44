// Stand-in for Unity's engine (not rebuilt): the player loop (messages by reflection, Start/Update, coroutines, Invoke, Destroy, mouse dispatch) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Drives a fixed-step frame loop for Unity-style scripts. Frame advances Time by exactly 1/60
	/// second and dispatches input. It then sends Start and Update by reflection, steps coroutines
	/// and runs Invoke entries, and advances scene loads. Last come deferred destroys and a pending
	/// scene load. Engine's static lists hold all shared state, and Reset clears them.
	/// </summary>
	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly this long, so deltaTime is always 1/60 times timeScale and
		/// unscaledDeltaTime always 1/60, unlike Unity, where both come from the measured frame
		/// time.
		/// </summary>
		internal const float frameStep = 1f / 60f;
		internal static double scaledClock, realClock; // summed in double so that 60 frames make one second
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time => (float)scaledClock;
		public static float unscaledTime => (float)realClock;
		/// <summary>
		/// Advances only with frames, 1/60 second each, unlike Unity, which reads the real clock;
		/// 120 frames give 2 however long they take.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int wait; // 0 next frame, 1 scaled time, 3 end of frame, 4 other coroutine, 5 async operation
		internal float until;
		internal int frame;
		internal object on;
	}

	static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static bool building, inEndOfFrame;
		internal class InvokeEntry { public MonoBehaviour owner; public string method; public float at, repeat; public int frame; }

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args && !mi.ContainsGenericParameters) { m = mi; break; }
			return methods[(type, name, args)] = m;
		}
		/// <summary>Calls a method by name (private ones too); with an argument it prefers a one-parameter overload. Returns its result.</summary>
		internal static object Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = hasArg ? Find(c.GetType(), name, 1) ?? Find(c.GetType(), name, 0) : Find(c.GetType(), name, 0) ?? Find(c.GetType(), name, 1);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : DefaultOf(m.GetParameters()[0].ParameterType) };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Report(c, name, e.InnerException); }
			catch (ArgumentException e) { Report(c, name, e); }
			return null;
		}
		static object DefaultOf(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;
		internal static void Report(object who, string name, Exception e) =>
			StandIn.Player.Write("Exception in " + who.GetType().Name + "." + name + ": " + e);
		internal static void SendToAll(GameObject go, string name, object arg, bool hasArg)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Call(c, name, arg, hasArg);
		}

		// ---- lifecycle ----
		internal static void Awake(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake");
		}
		internal static void Enable(Component c)
		{
			if (c.enableSent || c.destroyed || !(c is Behaviour b) || !b.enabled || !c.go.activeInHierarchy) return;
			c.enableSent = true;
			if (c is MonoBehaviour) Call(c, "OnEnable");
		}
		internal static void Disable(Component c)
		{
			if (!c.enableSent) return;
			c.enableSent = false;
			if (c is MonoBehaviour) Call(c, "OnDisable");
		}
		/// <summary>The object (now active in the hierarchy) and its active children: Awake, then OnEnable.</summary>
		internal static void Activated(GameObject root)
		{
			if (building) return;
			var list = new List<Component>();
			foreach (Transform t in root.transform.Walk())
				if (t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.components);
			foreach (Component c in list) if (c.go.activeInHierarchy) Awake(c);
			foreach (Component c in list) if (c.awoken) Enable(c);
		}
		internal static void Deactivated(GameObject root)
		{
			foreach (Transform t in root.transform.Walk())
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (t.gameObject.activeInHierarchy) continue;
					Disable(c);
					if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
				}
		}
		/// <summary>Ends a scene build: Awake then OnEnable for every component of the active objects.</summary>
		internal static void AfterBuild()
		{
			var list = new List<Component>();
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy) list.AddRange(go.components);
			foreach (Component c in list) if (c.go.activeInHierarchy) Awake(c);
			foreach (Component c in list) if (c.awoken) Enable(c);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is Transform tr) obj = tr.gameObject;
			if (obj is GameObject go)
			{
				var all = new List<Transform>(go.transform.Walk());
				foreach (Transform t in all) foreach (Component c in t.gameObject.components.ToArray()) if (!c.destroyed) Disable(c);
				foreach (Transform t in all) foreach (Component c in t.gameObject.components.ToArray()) if (!c.destroyed) DestroyComponent(c);
				go.transform.SetParentRaw(null);
				foreach (Transform t in all) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); t.gameObject.registered = false; }
			}
			else if (obj is Component comp)
			{
				Disable(comp);
				DestroyComponent(comp);
				comp.go.components.Remove(comp);
			}
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.owner == (object)mb); }
		}

		internal static IEnumerable<Object> LiveObjects(Type t)
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) yield return go;
				for (int k = 0; k < go.components.Count; k++)
					if (!go.components[k].destroyed && t.IsInstanceOfType(go.components[k])) yield return go.components[k];
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.go == null || owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("StartCoroutine on the inactive object '" + owner.name + "' is ignored.");
				return null;
			}
			var co = new Coroutine { owner = owner, method = method };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
		}
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(co.owner, co.method ?? "coroutine", e); co.done = true; return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				co.on = y; co.frame = Time.frameCount + 1;
				switch (y)
				{
					case IEnumerator nested: co.stack.Push(nested); continue;
					case Coroutine other: if (other.done) continue; co.wait = 4; return;
					case AsyncOperation op: if (op.isDone) continue; co.wait = 5; return;
					case WaitForSeconds ws: co.wait = 1; co.until = Time.time + ws.seconds; return;
					case WaitForEndOfFrame _: co.wait = 3; co.frame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; return;
					default: co.wait = 0; return;
				}
			}
		}
		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case 1: return c.frame <= Time.frameCount && Time.time >= c.until - 1e-5f;
				case 3: return false;
				case 4: return ((Coroutine)c.on).done;
				case 5: return ((AsyncOperation)c.on).isDone;
				default: return c.frame <= Time.frameCount;
			}
		}
		static void RunCoroutines(bool endOfFrame)
		{
			inEndOfFrame = endOfFrame;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (Object.IsNull(c.owner) || c.owner.go == null || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (endOfFrame ? c.wait == 3 && c.frame <= Time.frameCount : Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			inEndOfFrame = false;
		}

		// ---- the frame ----
		internal static void Frame()
		{
			float dt = Time.frameStep;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.realClock += 1.0 / 60.0;
			Time.deltaTime = dt * Time.timeScale;
			Time.scaledClock += Time.timeScale / 60.0;
			Input.NextFrame();
			Input.DispatchMouse();

			var live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour mb) live.Add(mb);
			foreach (MonoBehaviour mb in live)
				if (!mb.started && mb.awoken && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy)
				{
					mb.started = true;
					if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
				}
			// Only Start and Update are sent each frame; unlike Unity, there is no FixedUpdate,
			// LateUpdate or OnGUI pass.
			foreach (MonoBehaviour mb in live)
				if (mb.started && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy) Call(mb, "Update");

			RunCoroutines(false);
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.frame >= Time.frameCount || Time.time < i.at - 1e-5f) continue;
				if (i.repeat > 0) i.at += Math.Max(i.repeat, 1e-4f); else invokes.Remove(i);
				if (!Object.IsNull(i.owner)) Call(i.owner, i.method);
			}
			SceneManager.AdvanceAsync();
			RunCoroutines(true);

			foreach (var p in pendingDestroy.ToArray())
				if (p.at <= Time.time + 1e-5f) { pendingDestroy.Remove(p); DestroyNow(p.obj); }
			SceneManager.LoadPending();
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			building = inEndOfFrame = false;
			Time.scaledClock = Time.realClock = 0; Time.deltaTime = Time.unscaledDeltaTime = 0; Time.frameCount = 0; Time.timeScale = 1f;
		}
	}
}
