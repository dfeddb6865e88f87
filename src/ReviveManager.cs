using UnityEngine;
using WellalorBOSS;

// After a crash offers the revive window; the player either revives and goes on, or gives up and
// gets the finish window as lost.
public class ReviveManager : MonoBehaviour
{
	static ReviveManager instance;
	Window window;

	public static ReviveManager Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject("ReviveManager").AddComponent<ReviveManager>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	// Opens the revive window and starts its countdown buttons.
	public void Show()
	{
		window = Windows.Show(WindowType.Revive);
		foreach (var button in window.gameObject.GetComponentsInChildren<reviveButtonTime>())
			button.StartTimer();
	}

	public void HideAndContinue()
	{
		Hide();
	}

	// Giving up settles the race (its gold is credited) and shows it as lost.
	public void HideAndShowFinishWindow()
	{
		Hide();
		DataModel.RaceManager.AbortRace();
		FinishWindowManager.Show(false);
	}

	void Hide()
	{
		if (window != null)
			window.Hide();
		window = null;
	}
}
