using UnityEngine;

// The player's level. It starts at 1 and rises by one when every task of the level
// (UserActionsManager.UserActions) is done; checked when a race finishes.
public class LevelManager
{
	public const string LevelKey = "playerLevel";

	static LevelManager instance;

	public static LevelManager Instance
	{
		get { return instance ?? (instance = new LevelManager()); }
	}

	public int Level
	{
		get { return PlayerPrefs.GetInt(LevelKey, 1); }
		private set
		{
			PlayerPrefs.SetInt(LevelKey, value);
			PlayerPrefs.Save();
		}
	}

	// Levels up when the tasks of the current level are all done, and sets the next level's tasks.
	public void ForceLevelCheck()
	{
		if (!UserActionsManager.UserActions.TrueForAll(action => action.IsDone))
			return;
		Level++;
		UserActionsManager.Instance.Reset();
	}
}
