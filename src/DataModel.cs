using System;
using UnityEngine;

// The game's data shared between scenes: saved player, inventory and race state, plus the
// stuff being carried on the road between the lobby and a race.
public static class DataModel
{
	// A delivery to a retail site: which lobby pick gets the stuff and how much.
	public class PickDeliveryStuff
	{
		public int pickIndex { get; private set; }
		public int stuffValue { get; private set; }

		public PickDeliveryStuff(int pickIndex, int stuffValue)
		{
			this.pickIndex = pickIndex;
			this.stuffValue = stuffValue;
		}
	}

	public static bool IsInitialized { get; private set; }
	public static PlayerInfo PlayerInfo { get; private set; }
	public static Inventory Inventory { get; private set; }
	public static RaceManager RaceManager { get; private set; }

	// Stuff picked up at a lab, on its way to the storage.
	public static int deliveringStuff { get; set; }
	// Stuff on its way to a retail site.
	public static PickDeliveryStuff pickDelivery { get; set; }

	// Set when the lobby closes, for a reminder when the longest running work is done.
	public static TimeSpan _lastClose { get; set; }
	public static bool pushNeeded { get; set; }
	public static int timeToCompleteLatestTask { get; set; }
	public static UILobbyPick.PickType type { get; set; }

	// Loads the saved player, race manager and inventory (new ones when nothing was saved).
	public static void Init()
	{
		PlayerInfo = SaveableClass.Load<PlayerInfo>();
		if (PlayerInfo.raceCombos == null)
			PlayerInfo.raceCombos = new RaceCombos();
		RaceManager = SaveableClass.Load<RaceManager>();
		Inventory = Inventory.Load();
		IsInitialized = true;
	}
}
