/*
 * Hides the assigned window, using the configured delay, from a click or a direct call.
 */
using UnityEngine;

public class ButtonHideWindow : MonoBehaviour
{
	public Window window;
	public float delay;
	
	public void Hide()
	{
		window.Hide(delay);
	}

	void OnClick()
	{
		Hide ();
	}
}
