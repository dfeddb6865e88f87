/*
 * Closes the application when its click handler is invoked.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour {

	public void OnClick()
	{
		Application.Quit();
	}
}
