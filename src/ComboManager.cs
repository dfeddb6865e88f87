/*
 * Counts consecutive near misses in one shared, lazily created instance. AddNearMissCombo raises
 * the level, announces it through OnNMComboAppear and records it on the current race.
 * breakNearMissCombo announces the level reached through OnNMComboBreak, resets it to zero and
 * returns it.
 */
using System;


public class ComboManager
{
	static ComboManager instance;
	int nearMissComboLevel = 0;
	
	public event Action<int> OnNMComboAppear;
	public event Action<int> OnNMComboBreak;
	
	public ComboManager ()
	{
		var race = DataModel.RaceManager.CurrentRace;
		if( race != null )
        {
			race.RaceStatusChanged += OnRaceComplete;
		}
	}
	
	public static ComboManager getInstance()
	{
		if(instance == null)
		{
			instance = new ComboManager();
		}
		return instance;
	}
	
	public int AddNearMissCombo()
	{
		nearMissComboLevel++;
		RegisterNearMissCombos(nearMissComboLevel);
		return nearMissComboLevel;
	}
		
	public int breakNearMissCombo()
	{

		// With no combo running it returns 0 and raises no event.
		if(nearMissComboLevel > 0)
		{
			int level = nearMissComboLevel;
			if(OnNMComboBreak != null)
			{
				OnNMComboBreak(level);
			}
			nearMissComboLevel = 0;
			return level;
		}
		return 0;
	}
	
#region multipliers
	
	void RegisterNearMissCombos( int level )
	{
		if (OnNMComboAppear != null)
		{
			OnNMComboAppear(level);
		}
		DataModel.RaceManager.CurrentRace.RegisterNearMiss(level);
	}
	
#endregion
	
	void OnRaceComplete( Race race )
	{
	}
}
