/*
 * Provides static touch queries on the first finger, with results cached per rendered frame.
 * isTouchDown reports a Began phase. isTap records when a touch starts, then reports true once
 * when it lifts within 0.2 seconds and 50 pixels of its start and outside a fixed screen region.
 * touches wraps the first touch in a reused iTouch that keeps its last values after the finger
 * lifts, which lets isTap read the release position.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour
{
	
	public static int touchCount
	{
		get { 
			return Input.touchCount; 
		}
	}
	static int lastFrame = -1;
	static int touchLastFrame = -1;
	public static bool isTouchDown(){
		if(Time.renderedFrameCount == touchLastFrame){
			return thisFrameTouchDownResult; //return result for this frame if condition has been pre-checked.
		}
		
		if(Input.touchCount > 0){
			touchDown = (Input.GetTouch(0).phase == TouchPhase.Began);
		}
		else{
			touchDown = false;
		}
		
		thisFrameTouchDownResult = touchDown; //store result for current frame if not yet checked.
		touchLastFrame = Time.renderedFrameCount;
		
		return touchDown;
	}
	
	public static bool isTouchUp(){
		bool touchUp = false;
		
		if(Input.touchCount > 0){
			touchUp = (Input.GetTouch(0).phase == TouchPhase.Ended);
		}
		
		return touchUp;
	}
	
	static Vector3 lastMousePosition;
	static int lastMousePositionFrameStamp = 0;
	
	private static Vector2 delta;
	
	static iTouch[] itouches = null;
	
	static bool tap = false;
	static bool tapPushTemp = false;
	static float tapPushedStartTime = 0f;
	
	static bool thisFrameTapResult = false;
	static bool touchDown = false;
	static bool thisFrameTouchDownResult = false;
	
	static Vector2 startTapPosition; //Ignore if not within certain limits.
	
	public static bool isTap(){
		// The cache below returns early only in a frame where a tap was already reported or
		// lockThisFrameTap was called; otherwise every call runs the full check.
		tap = (touchCount > 0 && touches[0].tapCount > 0);
		if(Time.renderedFrameCount == lastFrame){
			return thisFrameTapResult; //return result for this frame if condition has been pre-checked.
		}
		
		if(tap && !tapPushTemp){
			tapPushedStartTime = Time.realtimeSinceStartup;
			tapPushTemp = true;
			
			startTapPosition = touches[0].position;
			return false;
		}
		else{
			// On release tapCount drops to 0. A release 0.3 seconds after the press fails the
			// check, and so does one 60 pixels away, which leaves tapPushTemp set until a later
			// call clears it.
			if(!tap && tapPushTemp && Time.realtimeSinceStartup < tapPushedStartTime + 0.2f){
				if((touches[0].position - startTapPosition).magnitude > 50){
					return false;
				}
				
				if(checkForGUI(touches[0].position))
					return false;
				
				lastFrame = Time.renderedFrameCount;
				tapPushTemp = false;
				thisFrameTapResult = true;
				return true;
			}
		}
		if(!tap){
			tapPushTemp = false;
		}
		
		thisFrameTapResult = false;
		
		return false;
	}
	
	private static bool checkForGUI(Vector2 click_position)
	{

		// A press inside the region x > 920, 300 < y < 530 in screen pixels is not counted as a
		// tap.
		if (click_position.x > 920 && click_position.y > 300 && click_position.y < 530)
			return true;
		return false;
	}
	public static void resetTap() {
		thisFrameTapResult = false;
	}
	
	/// <summary>
	/// After this, every later isTap call in the same frame returns false.
	/// </summary>
	public static void lockThisFrameTap(){
		lastFrame = Time.renderedFrameCount;
		thisFrameTapResult = false;
	}
	
	
	public static iTouch[] touches {
		get{
			// Created once on first use; the same iTouch is returned on every call and overwritten
			// only while a finger is down.
			if(itouches == null) {
				itouches = new iTouch[1];
				itouches[0] = new iTouch(Vector3.zero, Vector2.zero, 0);
			}
			
			if(Input.touchCount > 0) {
				itouches[0].position = Input.touches[0].position;
				itouches[0].deltaPosition = Input.touches[0].deltaPosition;
				itouches[0].tapCount = Input.touches[0].tapCount;
			}
			
			return itouches;
		}		
	}
	
	
	//________________STRUCTURES______________
	public class iTouch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public int tapCount;
		
		public iTouch(Vector2 _position, Vector2 _deltaPosition, int _tapCount){
			position = _position;
			deltaPosition = _deltaPosition;
			tapCount = _tapCount;
		}
	}

}
