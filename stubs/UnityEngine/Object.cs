// Stand-in for UnityEngine.Object (identity with Unity null semantics, Destroy, Instantiate by reflection; no native side).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		int id = ++nextId;
		string objName;

		public virtual string name { get => objName ?? ""; set => objName = value; }
		public HideFlags hideFlags { get; set; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		// Live objects equal only themselves; a destroyed object also equals null.
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o is null && destroyed);
		public override int GetHashCode() => id;

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) Host.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) Host.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type)
		{
			var r = new List<Object>();
			foreach (var go in Host.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (var c in go.comps) if (type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo is null)
			{
				// A non-scene object is copied shallowly here, so its reference-type fields such
				// as lists stay shared with the original, while Unity copies the object's
				// serialized data into the new instance.
				var copy = (Object)original.MemberwiseClone();
				copy.objName = original.name + "(Clone)";
				copy.id = ++nextId;
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(GameObject src, GameObject dst)>();
			GameObject Shell(GameObject s, Transform parent)
			{
				var d = new GameObject(s, parent);
				map[s] = d; map[s.transform] = d.transform;
				pairs.Add((s, d));
				foreach (var c in s.comps)
					if (!(c is Transform)) { var dc = (Component)New(c.GetType()); d.Attach(dc); map[c] = dc; }
				foreach (Transform ch in s.transform) Shell(ch.gameObject, d.transform);
				return d;
			}
			var root = Shell(srcGo, null);
			root.name = srcGo.name + "(Clone)";
			root.transform.localPosition = pos ?? srcGo.transform.position;
			root.transform.localRotation = rot ?? srcGo.transform.rotation;
			foreach (var (s, d) in pairs)
				for (int i = 0; i < s.comps.Count; i++) CopyFields(s.comps[i], d.comps[i], map);
			Host.Activate(pairs.Select(p => p.dst).ToList());
			return map[original];
		}

		// A new instance of t, by its parameterless constructor where it has one.
		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			// Each instance field is copied, private and non-serialized ones included, while Unity
			// copies only serialized fields and leaves the rest of a new component at its field
			// initializers.
			for (var t = src.GetType(); t != null && !coreTypes.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(src);
					if (v is Delegate) continue;
					var own = f.GetValue(dst);
					var mapped = MapValue(v, map, depth);
					// Non-serializable references the clone built itself (its own dictionaries...) are kept.
					if (ReferenceEquals(mapped, v) && v != null && !f.FieldType.IsValueType && !(v is string) && !(v is Object) && own != null) continue;
					f.SetValue(dst, mapped);
				}
			if (src is Transform st)
			{
				var dt = (Transform)dst;
				if (dt.parent != null) { dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; }
				dt.localScale = st.localScale;
			}
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
		}

		static bool Serializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);

		static object MapValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var c) ? c : o;
				case string _: return v;
				case Array a:
					var na = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < a.Length; i++) na.SetValue(MapValue(a.GetValue(i), map, depth), i);
					return na;
			}
			var t = v.GetType();
			if (t.IsValueType || depth > 8) return v;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(MapValue(e, map, depth));
				return nl;
			}
			if (!Serializable(t)) return v;
			var n = New(t);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
	}
}
