// One value per window prefab; the name is the prefab's path under Resources/Windows.
public enum WindowType
{
	Booster,
	Exit,
	FinishGame,
	NotEnoughMoney,
	Ok,
	PauseGame,
	ScreenshotShareWindow,
	Revive,
	TwoButtonWindow,
	OneButtonWindow,
}
