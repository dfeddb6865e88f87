using System;

// One lobby mission: the map, the distance to cover in the time given, and the prize.
[Serializable]
public class MissionData
{
	public int index;
	public RaceMap raceMap;
	public float distanceKm;
	public float timeLeftSec;
	public int Prize;
	// Time the mission was last completed in.
	public float Record;
}
