// Stand-in for UnityEngine.GameObject (component list, activation; messages go through Host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeFlag = true, dontDestroy, asset, registered;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.Register(this);
		}
		// Unregistered shell of a clone (Object.Instantiate).
		internal GameObject(GameObject src, Transform parent)
		{
			name = src.name; tag = src.tag; layer = src.layer; activeFlag = src.activeFlag;
			Attach(src.transform is RectTransform ? new RectTransform() : new Transform());
			if (parent != null) transform.Link(parent);
		}
		internal void Attach(Component c) { c.go = this; comps.Add(c); }

		public Transform transform => (Transform)comps[0];
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => activeFlag;
		public bool activeInHierarchy => activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (value != activeFlag) Host.ChangeActivation(this, () => activeFlag = value);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.ReplaceWith(new RectTransform());
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.Added(c);
			return c;
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Host.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

		/// <summary>
		/// A message that no component handles is dropped silently here, while Unity's SendMessage
		/// logs an error by default (SendMessageOptions.RequireReceiver).
		/// </summary>
		public void SendMessage(string methodName, object value = null) => Host.Send(this, methodName, value);

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		// By name, or by path "a/b" from a root.
		public static GameObject Find(string name) =>
			Host.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || name.Contains('/') && Path(g) == name.TrimStart('/')));
		static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}
}
