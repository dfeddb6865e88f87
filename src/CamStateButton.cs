using UnityEngine;

//Attach this class to the button that toggles the camera state.

public class CamStateButton : MonoBehaviour {

	public GUI_CameraStateSwitcher 	switcher;
	
	/// <summary>
	/// Toggles the camera state on the linked switcher when the button is clicked.
	/// </summary>
	private void OnClick(){
		switcher.Toggle();
	}

}//Class end.
