/*
 * Lets the Escape key close the topmost window at once, or open the exit window when no window is
 * open.
 */
using UnityEngine;
using WellalorBOSS;

public class MainMenuBackButton : MonoBehaviour {

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			var window = Windows.GetLastWindow();
			if (window == null)
			{
				Windows.Show(WindowType.Exit);
			}
			else
			{
				window.Hide(0);
			}
		}
	}
}
