using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Remote-style game settings: values from the shipped WellalorConfig text asset ("key=value" lines),
// or the caller's default where none is configured.
public static class WellalorConfig
{
	static Dictionary<string, string> values;

	public static T Get<T>(string key, T defaultValue)
	{
		string text;
		if (key == null || !Values.TryGetValue(key, out text))
			return defaultValue;
		return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
	}

	// The key of a setting that differs per platform, such as an ad network's id: "unity" on
	// Android is "unity_android", on iOS "unity_ios".
	public static string GetUniqueKey(string name)
	{
		return name + (Application.platform == RuntimePlatform.IPhonePlayer ? "_ios" : "_android");
	}

	static Dictionary<string, string> Values
	{
		get
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			var asset = Resources.Load("WellalorConfig") as TextAsset;
			if (asset == null) return values;
			foreach (var line in asset.text.Split('\n'))
			{
				var at = line.IndexOf('=');
				if (at <= 0) continue;
				values[line.Substring(0, at).Trim()] = line.Substring(at + 1).Trim();
			}
			return values;
		}
	}
}
