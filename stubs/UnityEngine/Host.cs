// Stand-in for the Unity engine's player loop (host side only: objects registry, messages, frames, scenes, prefabs; real Unity has no such class).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static string pendingLevel;

		public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();
		// Exceptions thrown by messages, coroutines and tween callbacks (logged and swallowed, as Unity does).
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		public static event Action OnReset;
		public static event Action<float, float> OnTweens;

		public static void Reset(bool keepPrefs = false)
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
			objects.Clear(); pendingDestroy.Clear(); prefabs.Clear(); Scenes.Clear(); Exceptions.Clear();
			pendingLevel = null;
			Time.Reset(); Input.Reset(); Application.Reset(); Screen.Reset(); Resources.Reset(); PlayerPrefs.Reset(keepPrefs);
			Debug.Logs.Clear();
			OnReset?.Invoke();
		}

		public static void Frame(float dt = 1f / 60f)
		{
			Time.Advance(dt);
			var gos = LiveObjects().ToList();
			foreach (var c in Components(gos, false))
				if (!c.started && c.awoken) { c.started = true; Call(c, "Start"); }
			// FixedUpdate runs exactly once per Frame, whatever dt is; Unity runs it zero or more
			// times per frame to keep pace with Time.fixedDeltaTime.
			Phase(gos, "FixedUpdate");
			Phase(gos, "Update");
			RunCoroutines(gos, false);
			try { OnTweens?.Invoke(Time.deltaTime, dt); } catch (Exception e) { Report(e); }
			Phase(gos, "LateUpdate");
			RunCoroutines(gos, true);
			foreach (var p in pendingDestroy.Where(p => Time.time >= p.due).ToList())
			{
				pendingDestroy.Remove(p);
				DestroyNow(p.obj);
			}
			if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; LoadNow(l); }
			Input.EndFrame();
		}

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (int i = (int)Math.Ceiling(seconds / dt - 1e-4); i > 0; i--) Frame(dt);
		}

		public static void LoadNow(string name)
		{
			foreach (var go in LiveObjects().Where(g => g.transform.parent == null && !g.dontDestroy)) DestroyNow(go);
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0f;
			if (Scenes.TryGetValue(name, out var build)) build();
		}
		internal static void RequestLoad(string name) => pendingLevel = name;

		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// Sends a message to every enabled component of every active object (e.g. "OnApplicationPause", true).
		public static void Broadcast(string message, object arg = null)
		{
			foreach (var c in Components(LiveObjects().ToList(), false)) Call(c, message, arg);
		}

		public static void Send(GameObject go, string message, object arg = null)
		{
			if (Live(go) && go.activeInHierarchy)
				foreach (var c in go.comps.ToArray()) if (!c.destroyed) Call(c, message, arg);
		}

		// Resources.Load(path) returns it; a GameObject prefab becomes an asset (no messages, not found by Find).
		public static void RegisterPrefab(string path, Object prefab)
		{
			prefabs[path] = prefab;
			var go = prefab as GameObject ?? (prefab as Component)?.gameObject;
			if (go) go.transform.root.gameObject.asset = true;
		}

		// A new GameObject that is an asset from the start: components added to it (or its children) get no messages.
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			return go;
		}

		// ---- internals used by the other stand-in classes ----

		internal static void Register(GameObject go) { go.registered = true; objects.Add(go); }
		internal static bool Live(GameObject go) => go.registered && !go.destroyed && !go.transform.root.gameObject.asset;
		internal static IEnumerable<GameObject> LiveObjects() => objects.Where(Live).ToArray();
		internal static List<GameObject> Subtree(GameObject go)
		{
			var r = new List<GameObject> { go };
			for (int i = 0; i < r.Count; i++) foreach (var k in r[i].transform.kids) r.Add(k.gameObject);
			return r;
		}
		static bool Enabled(Component c) => !(c is Behaviour b) || b.enabledFlag;

		static IEnumerable<Component> Components(List<GameObject> gos, bool all)
		{
			foreach (var go in gos)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.comps.ToArray())
						if (!c.destroyed && (all || Enabled(c))) yield return c;
		}

		static void Phase(List<GameObject> gos, string message)
		{
			foreach (var c in Components(gos, false)) if (c.started) Call(c, message);
		}

		static void RunCoroutines(List<GameObject> gos, bool endOfFrame)
		{
			foreach (var c in Components(gos, true))
				if (c is MonoBehaviour mb)
				{
					foreach (var r in mb.routines.ToArray())
						if (!r.done && r.Ready(endOfFrame)) r.Step();
					mb.routines.RemoveAll(r => r.done);
				}
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && !x.IsAbstract && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
			return methods[key] = m;
		}

		internal static void Call(Component c, string message, object arg = null)
		{
			var m = FindMethod(c.GetType(), message, arg != null);
			if (m == null) return;
			try
			{
				var r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				// Any message whose method returns an IEnumerator starts a coroutine here, Update
				// included; Unity does this only for some messages, such as Start.
				if (r is System.Collections.IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		static void Enable(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
			{
				if (c.destroyed) continue;
				Awake(c);
				if (Enabled(c) && go.activeInHierarchy) Call(c, "OnEnable");
			}
		}

		static void Disable(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
			{
				if (Enabled(c) && c.awoken) Call(c, "OnDisable");
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			}
		}

		internal static void Added(Component c)
		{
			if (!Live(c.go) || !c.go.activeInHierarchy) return;
			Awake(c);
			if (Enabled(c) && !c.destroyed) Call(c, "OnEnable");
		}

		// Clones made by Instantiate: registered, then woken like new objects.
		internal static void Activate(List<GameObject> gos)
		{
			foreach (var go in gos) Register(go);
			foreach (var go in gos) if (Live(go) && go.activeInHierarchy) Enable(go);
		}

		internal static void ChangeActivation(GameObject go, Action change)
		{
			var sub = Subtree(go);
			var before = sub.Select(g => Live(g) && g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				bool now = Live(sub[i]) && sub[i].activeInHierarchy;
				if (now != before[i]) { if (now) Enable(sub[i]); else Disable(sub[i]); }
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || !Live(b.go) || !b.go.activeInHierarchy) return;
			Awake(b);
			Call(b, b.enabledFlag ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj, float delay) => pendingDestroy.Add((obj, Time.time + delay));

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			switch (obj)
			{
				case GameObject go:
					var sub = Subtree(go);
					if (Live(go))
					{
						foreach (var g in sub) if (g.activeInHierarchy) Disable(g);
						foreach (var g in sub) foreach (var c in g.comps.ToArray()) if (c.awoken) Call(c, "OnDestroy");
					}
					go.transform.par?.kids.Remove(go.transform);
					go.transform.par = null;
					foreach (var g in sub) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
					objects.RemoveAll(g => g.destroyed);
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not allowed.");
					break;
				case Component c:
					if (Live(c.go) && c.go.activeInHierarchy && c.awoken)
					{
						if (Enabled(c)) Call(c, "OnDisable");
						Call(c, "OnDestroy");
					}
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					c.go.comps.Remove(c);
					c.destroyed = true;
					break;
				default:
					obj.destroyed = true;
					break;
			}
		}
	}
}
