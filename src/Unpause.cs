/*
 * Pauses or resumes the race and shows or removes the pause window to match.
 */
using UnityEngine;
using WellalorBOSS;

public class Unpause : MonoBehaviour
{
	public static void PauseGame(bool pause, bool updateValue = true)
	{
		// PauseButton passes false because its togglePause call has already updated PauseManager.
		// The button here passes the default true.
		if (updateValue)
		{
			PauseManager.setPause(pause);
		}
		DataModel.RaceManager.PauseRace(pause);

		if (pause)
		{
			Windows.Show(WindowType.PauseGame);
		}
		else
		{
			//Hide the last window (pause)
			Window window = Windows.GetLastWindow();
			if (window != null)
			{
				// On resume, this hides whatever window is topmost, which is expected to be the
				// pause window.
				window.Hide();
			}
		}
	}

	public void OnClick()
	{
		PauseGame(false);
	}
}
