using System;
using UnityEngine;

// Data class saved as JSON in PlayerPrefs under keyToSave.
[Serializable]
public abstract class SaveableClass : SerializableClass
{
	public abstract string keyToSave { get; }

	// Writes the current state to PlayerPrefs and flushes them.
	public void MarkAsChanged()
	{
		PlayerPrefs.SetString(keyToSave, JsonUtility.ToJson(this));
		PlayerPrefs.Save();
	}

	// The saved state of T, or a new T when nothing was saved.
	public static T Load<T>() where T : SaveableClass, new()
	{
		var item = new T();
		var json = PlayerPrefs.GetString(item.keyToSave, string.Empty);
		if (!string.IsNullOrEmpty(json))
			JsonUtility.FromJsonOverwrite(json, item);
		return item;
	}
}
