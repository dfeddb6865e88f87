using System.Collections.Generic;
using UnityEngine;

namespace WellalorBOSS
{
	// Opens windows from their prefabs under Resources/Windows and keeps them on a stack, the last
	// opened on top.
	public static class Windows
	{
		static readonly List<Window> stack = new List<Window>();

		public static Window Show(WindowType type)
		{
			var prefab = Resources.Load("Windows/" + type) as GameObject;
			var go = Object.Instantiate(prefab);
			go.SetActive(true);
			var window = go.GetComponent<Window>();
			stack.Add(window);
			return window;
		}

		// The topmost window still alive, or null; windows destroyed by a scene load drop off here.
		public static Window GetLastWindow()
		{
			stack.RemoveAll(w => w == null);
			return stack.Count > 0 ? stack[stack.Count - 1] : null;
		}

		internal static void Remove(Window window)
		{
			stack.Remove(window);
		}
	}
}
