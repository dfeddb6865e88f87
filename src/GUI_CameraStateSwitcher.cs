/*
 * Switches the garage view between two states on a pinch gesture, the F and G keys, or Toggle.
 * Start picks a zoom-in field of view from the screen's aspect ratio. The pinch begin and end
 * handlers, subscribed only while the component is enabled, compare the finger spread to choose a
 * direction. PinchUp loosens the orbit camera's swipe thresholds and shows the GUI elements.
 * PinchDown tightens the thresholds to 2 and hides the elements.
 */
using UnityEngine;

using Holoville.HOTween;
using System.Collections.Generic;

public class GUI_CameraStateSwitcher : MonoBehaviour
{
	[HideInInspector]
	public enum camState
	{
		OUT,
		IN,
	}
	
	public float					timeToSwitch = 1.3f;
	public float					pinchGestureDistance = 20f;
	
	public float					zoomInFov = 25;
	public float					zoomInDistance = 15;
	
	public float					zoomOutFov = 24;
	public float					zoomOutDistance = 23;
	
	public Showable[] GuiElements;
	List<bool> showableStates;
	public Showable LogoTexture;
	
	
	[HideInInspector]
	public camState				state; 
	
	[HideInInspector]
	public Tweener	pinchTweener, zoomTweener, znearTweener;
	[HideInInspector]
	public Tweener[]	topElementsTweener, bottomElementsTweener, leftElementsTweener, rightElementsTweener;
	[HideInInspector]
	public Camera				cam;
	
	
	private bool zoomedIn = false;
	private Vector2     	    pinchBegin_1, pinchBegin_2;
	
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.F))
		{
			PinchUp ();
		}
		
		if (Input.GetKeyDown (KeyCode.G))
		{
			PinchDown ();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		state = camState.OUT;
		showableStates = new List<bool>();
		cam = Camera.main;
		
		float width = Screen.width;
		float height = Screen.height;
		float aspect = width/height;

		// For example, 1024x768 gives about 1.33, so the field of view is 28. A 16:10 screen gives
		// 1.6, so it is 26. A 16:9 screen gives about 1.78, which falls through to 23.
		if ((aspect > 1.3f) && (aspect < 1.45f))
			zoomInFov = 28;	
		else if ((aspect >= 1.45f) && (aspect < 1.7f))
			zoomInFov = 26;
		else 
			zoomInFov = 23;
	}
	
	void OnEnable ()
	{
		FingerGestures.OnPinchBegin += FingerGestures_OnPinchBegin;
		FingerGestures.OnPinchEnd += FingerGestures_OnPinchEnd;
	}
	
	void FingerGestures_OnPinchBegin( Vector2 fingerPos1, Vector2 fingerPos2)
	{
		pinchBegin_1 = fingerPos1;
		pinchBegin_2 = fingerPos2;
	}
	
	void FingerGestures_OnPinchEnd( Vector2 fingerPos1, Vector2 fingerPos2)
	{
		// Fingers that ended farther apart than they began count as spreading and call PinchUp. An
		// equal or smaller distance calls PinchDown.
		float begin = Vector2.Distance(pinchBegin_1, pinchBegin_2);
		float end = Vector2.Distance(fingerPos1,fingerPos2);

		if (begin < end)
			PinchUp();
		else
			PinchDown();
	}
	
	void OnDisable ()
	{
		FingerGestures.OnPinchBegin -= FingerGestures_OnPinchBegin;
		FingerGestures.OnPinchEnd -= FingerGestures_OnPinchEnd;
	}
	
	/// <summary>
	/// PinchUp sets state IN and PinchDown sets OUT, so Toggle switches between the two.
	/// </summary>
	public void Toggle()
	{
		if (state == camState.IN)
			PinchDown();
		else
			PinchUp ();
	}
	
	/// <summary>
	/// Flips the logo between shown and hidden according to its current showed flag, and does
	/// nothing without a logo.
	/// </summary>
	private void careTakeScreenshotButton()
	{
		if (LogoTexture != null)
		{
			if (LogoTexture.showed)
				LogoTexture.Hide();
			else
				LogoTexture.Show();
		}
	}

	private void PinchUp ()
	{
		// Both pinch methods need a cameraOrbitGarage on the main camera captured in Start, and
		// must not run before Start.
		cameraOrbitGarage cogScript = cam.GetComponent<cameraOrbitGarage>();
		cogScript.xTreshholdSwipe = 360;
		cogScript.yTreshholdSwipe = 200;
		state = camState.IN;
		
		for (int i = 0; i < GuiElements.Length; i++)
			GuiElements[i].Show();

	}
	
	private void PinchDown ()
	{
		cameraOrbitGarage cogScript = cam.GetComponent<cameraOrbitGarage>();
		
		cogScript.xTreshholdSwipe = 2;
		cogScript.yTreshholdSwipe = 2;
		state = camState.OUT;
		

		foreach (Showable s in GuiElements)
			s.Hide();
	}
}
