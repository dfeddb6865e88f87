/*
 * Hides whichever window is topmost, with the configured delay, if any window is open.
 */
using UnityEngine;
using WellalorBOSS;

public class HideLastWindow : MonoBehaviour {

    public float delay;

	public void Hide()
	{
		Window window = Windows.GetLastWindow();
		if (window != null)
			window.Hide(delay);
	}

	void OnClick()
	{
		Hide();
	}
}
