/*
 * Builds each analytics event as a Hashtable of parameters and passes it to
 * WellalorAnalytics.Report. Single-value events go through Report, which adds its one entry only
 * when a key is given. Buy and StartLevel fill their own tables with several fields. Enum values
 * are sent as their names through ToString.
 */
using System.Collections;

// The game's analytics events, each handed to WellalorAnalytics with its parameters.
public static class GameAnalyticsEvents
{
	static void Report(string name, string key = null, object value = null)
	{
		var data = new Hashtable();
		// Hashtable.Add throws on a null key, so events without a parameter, such as Cheater or
		// Crash, send an empty table instead.
		if (key != null)
			data.Add(key, value);
		WellalorAnalytics.Report(name, data);
	}

	public static void Buy(BuyableItem item)
	{
		var data = new Hashtable();
		data.Add("type", item.itemType.ToString());
		data.Add("id", item.id);
		data.Add("gold", item.price.gold);
		data.Add("premium", item.price.premium);
		WellalorAnalytics.Report("Buy", data);
	}

	public static void StartLevel(MissionData mission)
	{
		var data = new Hashtable();
		data.Add("level", mission.index);
		// The map is sent as its enum name, for example RaceMap.City as "City".
		data.Add("map", mission.raceMap.ToString());
		WellalorAnalytics.Report("Start level", data);
	}

	public static void FinishLevel(int level) { Report("Finish level", "level", level); }
	public static void FinishLevelTimeOut(int level) { Report("Finish level time out", "level", level); }
	public static void ReportCheater() { Report("Cheater"); }
	public static void ReportCrash() { Report("Crash"); }
	public static void ReportRevive(ReviveReason reason) { Report("Revive", "reason", reason.ToString()); }
	public static void ReportScore(float score) { Report("Score", "value", score); }
	public static void ReportDistance(float distance) { Report("Distance", "value", distance); }
	public static void ReportFinalDistance(int distance) { Report("Final distance", "value", distance); }
	public static void ReportFinalPoints(int points) { Report("Final points", "value", points); }
	public static void ReportMaxCombo(int combo) { Report("Max combo", "value", combo); }
	public static void ReportNearMiss(int count) { Report("Near miss", "value", count); }
	public static void ReportOncomingLane(float seconds) { Report("Oncoming lane", "value", seconds); }
}
