using System.Collections.Generic;
using UnityEngine;

// Registry of the scene's single instances (InstanceBehaviours register themselves).
public static class InstancePool
{
	static readonly List<Object> instances = new List<Object>();

	public static void Register(Object instance)
	{
		if (!instances.Contains(instance))
			instances.Add(instance);
	}

	public static void Unregister(Object instance)
	{
		instances.Remove(instance);
	}

	// The registered live instance of T, else any live object of T in the scene, else null.
	public static T Get<T>() where T : Object
	{
		instances.RemoveAll(i => i == null);
		foreach (var instance in instances)
		{
			var found = instance as T;
			if (found != null)
				return found;
		}
		return Object.FindObjectOfType<T>();
	}
}
