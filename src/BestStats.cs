using System;

// The best results reached on one map.
[Serializable]
public class BestStats
{
	public float distance;
	public float points;
	public int maxCombo;
	public int nearMisses;
	public int copKills;
	public int gold;
	public float timeOnLane;

	// Keeps every value the race beat; true when at least one best was beaten.
	public bool UpdateStats(Race race)
	{
		var beaten = false;
		Best(ref distance, (float)race.Distance, ref beaten);
		Best(ref points, (float)race.PointsWithBonus, ref beaten);
		Best(ref maxCombo, (int)race.maxCombo, ref beaten);
		Best(ref nearMisses, (int)race.nearMissCombos, ref beaten);
		Best(ref copKills, (int)race.copKills, ref beaten);
		Best(ref gold, (int)race.Gold, ref beaten);
		Best(ref timeOnLane, race.TimeOnLane, ref beaten);
		return beaten;
	}

	static void Best(ref float best, float value, ref bool beaten)
	{
		if (value <= best) return;
		best = value;
		beaten = true;
	}

	static void Best(ref int best, int value, ref bool beaten)
	{
		if (value <= best) return;
		best = value;
		beaten = true;
	}
}
