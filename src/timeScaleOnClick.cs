/*
 * Sets the global time scale back to 1 when an OnClick message arrives.
 */
using UnityEngine;

public class timeScaleOnClick : MonoBehaviour {
	
	float timeScale = 1f;
	
	void OnClick()
	{
		Time.timeScale = timeScale;
	}
}
