using System;
using System.Collections.Generic;

// The tasks of the player's current level, one per UserActionCategory; level N asks N of each.
// Progress is saved in PlayerPrefs.
public class UserActionsManager
{
	public const string PrefsKey = "userActions";

	[Serializable]
	class State : SaveableClass
	{
		public int level;
		public List<UserAction> actions = new List<UserAction>();

		public override string keyToSave { get { return PrefsKey; } }
	}

	static UserActionsManager instance;
	State state;

	public static UserActionsManager Instance
	{
		get { return instance ?? (instance = new UserActionsManager()); }
	}

	public static List<UserAction> UserActions
	{
		get { return Instance.state.actions; }
	}

	UserActionsManager()
	{
		state = SaveableClass.Load<State>();
		Reset();
	}

	// Counts `amount` actions of the category towards the level's tasks.
	public void RegisterEvent(UserActionCategory category, float amount)
	{
		foreach (var action in state.actions)
		{
			if (action.category == category)
				action.progress += amount;
		}
		state.MarkAsChanged();
	}

	// Sets the tasks of the current level when the saved ones belong to another level (after a
	// level up); the tasks of the same level keep their progress.
	public void Reset()
	{
		var level = LevelManager.Instance.Level;
		var categories = (UserActionCategory[])Enum.GetValues(typeof(UserActionCategory));
		if (state.level == level && state.actions.Count == categories.Length)
			return;
		state.level = level;
		state.actions.Clear();
		foreach (var category in categories)
			state.actions.Add(new UserAction { category = category, target = level });
		state.MarkAsChanged();
	}
}
