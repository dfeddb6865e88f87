/*
 * Opens an external web page in the system browser when clicked.
 */
using UnityEngine;

public class ButtonFreeStuff : MonoBehaviour {
	
	void OnClick()
	{
		Application.OpenURL("http://freestuff.example/promo");
	}
}
