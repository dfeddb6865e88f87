/*
 * Opens the configured window type on click or through a public call.
 */
using UnityEngine;
using WellalorBOSS;

public class ShowWindowOnClick : MonoBehaviour {

	public WindowType windowType;

	void OnClick()
	{
		Windows.Show(windowType);
	}

	public void Show()
	{
		Windows.Show(windowType);
	}
}
