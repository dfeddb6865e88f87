/*
 * Hides the assigned window on click if one is set, and does nothing otherwise.
 */
using UnityEngine;

public class ButtonRestoreProgress : MonoBehaviour {

	public Window window;


	public void OnClick () {

		if (window != null)
		{
			window.Hide();
		}
	}
}
