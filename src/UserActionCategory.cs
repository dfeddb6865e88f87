// Kinds of player actions that count towards the next level.
public enum UserActionCategory
{
	BuyCar,
	BuyColor,
}
