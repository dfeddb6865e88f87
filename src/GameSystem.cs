using System.Collections.Generic;
using UnityEngine;

// Small numeric helpers.
public static class GameSystem
{
	// Values last picked under each key of RandomRange(min, max, key, repeats).
	static readonly Dictionary<string, List<int>> recent = new Dictionary<string, List<int>>();

	// Maps value from [inMin, inMax] to [outMin, outMax], unclamped.
	public static float mapRange(float inMin, float inMax, float outMin, float outMax, float value)
	{
		return outMin + (value - inMin) * (outMax - outMin) / (inMax - inMin);
	}

	// An int in [min, max).
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max);
	}

	// An int in [min, max) that differs from the last `repeats` values picked under key, so the
	// same choice (e.g. the same traffic lane) does not come up again and again. Where the range
	// is too small to avoid them all, any value of the range is taken.
	public static int RandomRange(int min, int max, string key, int repeats)
	{
		List<int> last;
		if (!recent.TryGetValue(key, out last))
			recent[key] = last = new List<int>();
		var allowed = new List<int>();
		for (var v = min; v < max; v++)
			if (!last.Contains(v)) allowed.Add(v);
		var value = allowed.Count > 0 ? allowed[Random.Range(0, allowed.Count)] : Random.Range(min, max);
		last.Add(value);
		while (last.Count > repeats) last.RemoveAt(0);
		return value;
	}
}
