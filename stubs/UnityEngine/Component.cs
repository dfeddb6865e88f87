// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and coroutines (run by Host's frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);

		/// <summary>
		/// These shortcuts return the component here, while in current Unity they are obsolete and
		/// throw, pointing to GetComponent.
		/// </summary>
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set { if (value != enabledFlag) { enabledFlag = value; Host.EnabledChanged(this); } }
		}
		public bool isActiveAndEnabled => enabledFlag && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine();
			c.stack.Push(routine);
			routines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			// If the type has no such method, m is null and the next line throws
			// NullReferenceException here, while Unity logs an error and starts nothing.
			var m = Host.FindMethod(GetType(), methodName, value != null);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void StopAllCoroutines() => Stop(c => true);
		void Stop(Func<Coroutine, bool> which)
		{
			foreach (var c in routines.Where(which).ToList()) { c.done = true; routines.Remove(c); }
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		// Runs to the next yield; nested enumerators run at once.
		internal void Step()
		{
			frame = Time.frameCount;
			try
			{
				while (stack.Count > 0)
				{
					var e = stack.Peek();
					if (!e.MoveNext()) { stack.Pop(); continue; }
					wait = e.Current;
					if (wait is IEnumerator n) { stack.Push(n); continue; }
					if (wait is WaitForSeconds w) until = Time.time + w.seconds;
					return;
				}
			}
			catch (Exception ex) { Host.Report(ex); }
			done = true;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is Coroutine c) return c.done;
			return true;
		}
	}
}
