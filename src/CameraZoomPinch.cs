/*
 * Zooms the camera along its forward axis with a two-finger pinch and then eases it to one of two
 * preset distances. While two touches are down, the change in the spacing between the fingers
 * moves the camera directly, only while it stays within 1.5 times zoomDistance of
 * nav.currentXZPos, and the direction of the pinch is recorded. On the first frame without two
 * touches, a one-second tween moves the camera zoomDistance ahead of that base point or zoomOut
 * behind it.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(CameraPlainNavigation))]
public class CameraZoomPinch : MonoBehaviour {
	
	public float speed = 1.0f;
	public float zoomDistance = 50;
	public float zoomOut = 20;
	/// <summary>
	/// CameraPlainNavigation kills this tween when a drag starts, so a pan can interrupt a zoom.
	/// </summary>
	[HideInInspector]
	public Tween zoomTween;
	
	public Transform mCamera;
	
	enum CameraState {
		NORMAL, 
		ZOOMIN
	}
	
	CameraState state;
	Vector3 initialCameraPosition;
	
	bool switchToZoomIn;
	bool switchToZoomOut;
	
	CameraPlainNavigation nav;

	void Start () {
		state = CameraState.NORMAL;
		nav = GetComponent<CameraPlainNavigation>();
	}
	
	void Update () {
		
		if (Input.touchCount == 2){
			initialCameraPosition = nav.currentXZPos;
			if(zoomTween!=null){
				zoomTween.Kill();
			}
		
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			// Each finger's previous position is its current position minus its per-frame delta.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// The result is positive when the fingers moved closer, which moves the camera back
			// and queues the zoom-out tween.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			Vector3 newForward = mCamera.transform.forward *(deltaMagnitudeDiff*speed)*Time.deltaTime;

			Vector3 newPos = mCamera.position - newForward;

			if(deltaMagnitudeDiff>0){
				switchToZoomIn = false;
				switchToZoomOut = true;
			} else {
				switchToZoomOut = false;
				switchToZoomIn = true;
			}

			// With zoomDistance 50, a step is applied only while the camera stays within 75 units
			// of the base point.
			if((newPos-initialCameraPosition).magnitude<zoomDistance+zoomDistance/2){
				mCamera.position = newPos;
			}
		} else if (switchToZoomIn){
			switchToZoomIn = false;
			state = CameraState.ZOOMIN;
			if(zoomTween!=null){
				zoomTween.Kill();
			}
			zoomTween = DOTween.To(()=> mCamera.transform.position, x=> mCamera.transform.position = x, initialCameraPosition + mCamera.transform.forward * zoomDistance, 1f);
		} else if(switchToZoomOut){
			switchToZoomOut = false;
			state = CameraState.NORMAL;
			if(zoomTween!=null){
				zoomTween.Kill();
			}
			zoomTween = DOTween.To(()=> mCamera.transform.position, x=> mCamera.transform.position = x, initialCameraPosition - mCamera.transform.forward * zoomOut, 1f);
		}
		
	}
}
