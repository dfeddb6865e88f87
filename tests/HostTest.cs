using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from a reset host (no objects, empty PlayerPrefs) and fresh game statics.
public abstract class HostTest
{
	static readonly List<(FieldInfo field, object value)> statics = Snapshot();

	static List<(FieldInfo, object)> Snapshot()
	{
		var list = new List<(FieldInfo, object)>();
		foreach (var t in typeof(PlayerInfo).Assembly.GetTypes()) {
			if (t.IsGenericTypeDefinition) continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral) list.Add((f, Copy(f.GetValue(null))));
		}
		return list;
	}

	static object Copy(object v)
	{
		if (v is IList l && !(v is Array)) { var c = (IList)Activator.CreateInstance(v.GetType()); foreach (var e in l) c.Add(e); return c; }
		if (v is IDictionary d) { var c = (IDictionary)Activator.CreateInstance(v.GetType()); foreach (DictionaryEntry e in d) c.Add(e.Key, e.Value); return c; }
		return v;
	}

	protected HostTest() { Restart(false); }

	/// A new run of the program: the host and the game statics reset, prefs kept when asked.
	protected static void Restart(bool keepPrefs = true)
	{
		Host.Reset(keepPrefs);
		foreach (var (f, v) in statics) {
			if (!f.IsInitOnly) f.SetValue(null, Copy(v));
			else if (f.GetValue(null) is IList l && !(l is Array)) { l.Clear(); foreach (var e in (IList)v) l.Add(e); }
			else if (f.GetValue(null) is IDictionary d) { d.Clear(); foreach (DictionaryEntry e in (IDictionary)v) d.Add(e.Key, e.Value); }
		}
	}

	/// A UI button's click: the OnClick message its onClick event is wired to in the scene.
	protected static void Click(Component c) => Host.Send(c.gameObject, "OnClick");

	/// A blank window prefab, the one Windows.Show(type) opens.
	public static GameObject WindowPrefab(WindowType type)
	{
		var prefab = Host.Prefab(type.ToString());
		prefab.AddComponent<Window>();
		Host.RegisterPrefab("Windows/" + type, prefab);
		return prefab;
	}

	/// A new active object with the given component, as a scene file would hold it.
	public static T Make<T>(string name = null, Transform parent = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		if (parent != null) go.transform.parent = parent;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
