// Enums of races and of the garage items.

public enum RaceState
{
	Playing,
	Paused,
	Killed,
	Aborted,
	Finished,
	/// <summary>
	/// Running and InProgress share Playing's value 0, so a state equal to any one of them equals
	/// all three.
	/// </summary>
	Running = Playing,
	InProgress = Playing,
}

public enum RaceMap
{
	Desert,
	City,
}

public enum ReviveReason
{
	Gold,
	Video,
}

public enum ReviveStatus
{
	Success,
	AllUsed,
	NoGold,
	/// <summary>
	/// OK shares Success's value 0, so either name tests the same result.
	/// </summary>
	OK = Success,
}

public enum BoosterType
{
	Fuel,
	Health,
	Money,
	Scores,
}

public enum BuyableItemType
{
	Car,
	Color,
	Disk,
	Vynil,
}

public enum PurchaseResult
{
	Success,
	NotEnoughGold,
	WrongType,
}
