using System;
using System.Globalization;
using UnityEngine;

// Extensions used across the game: null-safe callbacks, number formats, deep copies.
public static class SystemExtensions
{
	public static void CallCallback(this Action callback)
	{
		if (callback != null) callback();
	}

	public static void CallCallback<T>(this Action<T> callback, T arg)
	{
		if (callback != null) callback(arg);
	}

	public static void CallCallback<T1, T2>(this Action<T1, T2> callback, T1 arg1, T2 arg2)
	{
		if (callback != null) callback(arg1, arg2);
	}

	// A multiplier as the percent it adds: 1.15 gives "+15%", 1 gives "+0%", 0.9 gives "-10%".
	public static string PlusPercent(this float multiplier)
	{
		var percent = Mathf.RoundToInt((multiplier - 1f) * 100f);
		return (percent < 0 ? "" : "+") + percent + "%";
	}

	// Seconds as minutes and seconds: 75.4 gives "1:15" (negative times show as 0:00).
	public static string FormatMinuteTime(this float seconds)
	{
		var total = Mathf.Max(0, Mathf.FloorToInt(seconds));
		return (total / 60) + ":" + (total % 60).ToString("00");
	}

	// One decimal: 2.345 gives "2.3".
	public static string FormatFloat(this float value)
	{
		return value.ToString("0.0", CultureInfo.InvariantCulture);
	}

	// A copy of the serialized state (JsonUtility rules) as a new T.
	public static T DeepClone<T>(this object source)
	{
		return JsonUtility.FromJson<T>(JsonUtility.ToJson(source));
	}
}
