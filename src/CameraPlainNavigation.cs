/*
 * Pans a camera over the XZ plane with single-finger drags and keeps it gliding after release.
 * OnDrag turns the pointer delta into offsets along the camera's right axis and its flattened
 * forward axis, then moves the camera by them within the clamp ranges. OnEndDrag keeps the last
 * offsets so that Update goes on applying them, shrinking them a little each frame. A drag that
 * begins with several touches sets busy, which keeps the pan out of CameraZoomPinch's pinch, and a
 * single-finger drag kills the pinch's zoom tween first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class CameraPlainNavigation : InstanceBehaviour, IDragHandler, IPointerClickHandler, IBeginDragHandler, IEndDragHandler {
	public Transform mCamera;
	public Vector2 clampX;
	public Vector2 clampY;
	public float xSpeed = 1.0f;
	public float ySpeed = 1.0f;
	public float smoothing = 10.0f;
	bool smooth;
	Vector3 velocityX;
	Vector3 velocityY;
	
	Vector3 lastVelocityX;
	Vector3 lastVelocityY;
	/// <summary>
	/// Sums every pan offset without clamping; CameraZoomPinch reads it as the base point for its
	/// zoom tweens.
	/// </summary>
	public Vector3 currentXZPos;
	public CameraZoomPinch pinch;
	bool busy;

	UILobbyPickManager pickManager;
	public Vector2 fix;

	void Start () {
		currentXZPos = mCamera.transform.position;
		pinch = GetComponent<CameraZoomPinch>();
		pickManager = InstancePool.Get<UILobbyPickManager>();
	}

	public void OnDrag (PointerEventData eventData) {
		if(busy || Input.touchCount > 1){
			smooth = false;
			velocityX = Vector3.zero;
			velocityY = Vector3.zero;
			return;
		}
		smooth = false;

		// Dividing by Screen.dpi ties the pan distance to physical finger travel rather than to
		// pixel counts.
		velocityX = mCamera.transform.right*(eventData.delta.x/Screen.dpi)*xSpeed*Time.deltaTime;
		velocityY = mCamera.transform.forward*(eventData.delta.y/Screen.dpi)*ySpeed*Time.deltaTime;
		// Removing the vertical part keeps a tilted camera from rising or sinking while it pans.
		velocityY.y = 0;

		SetNewPos(velocityX, velocityY);
	}

	public void OnBeginDrag (PointerEventData eventData) {
		if(Input.touchCount > 1){
			smooth = false;
			velocityX = Vector3.zero;
			velocityY = Vector3.zero;
			busy = true;
			return;
		}
		if(pinch.zoomTween!=null){
			pinch.zoomTween.Kill();
		}
		busy = false;
		if(pickManager!=null)
			pickManager.CloseCurrentPickWindow();
	}

	public void OnPointerClick (PointerEventData eventData) {
		if(pickManager!=null)
			pickManager.CloseCurrentPickWindow();
	}
	
	public void OnEndDrag (PointerEventData eventData) {
		if(busy){
			resetSmoothMove();
			return;
		}
		if(eventData.delta.magnitude > 0){
			if(velocityX.magnitude>0 || velocityY.magnitude>0){
				smooth = true;
			}
		}
	}

	public void resetSmoothMove(){
		smooth = false;
		velocityX = Vector3.zero;
		velocityY = Vector3.zero;
	}
	
	public void Update () {
		if(smooth){
			// With smoothing 10 at 60 fps, each frame scales the glide by about 0.99984; it ends
			// once both offsets drop below 0.001.
			velocityX*= 1f-Time.deltaTime*smoothing/1000f;
			velocityY*= 1f-Time.deltaTime*smoothing/1000f;
			if(velocityX.magnitude<0.001f && velocityY.magnitude<0.001f){
				smooth = false;
			}
			SetNewPos(velocityX, velocityY);
		}
	}
	
	/// <summary>
	/// Tweens to an absolute XZ target shifted by fix, keeping the current height and skipping the
	/// clamp ranges.
	/// </summary>
	public void SetNewPos (Vector3 position, float time) {
		Vector3 targetpos = mCamera.position;
		targetpos.x = position.x + fix.x;
		targetpos.z = position.z + fix.y;
		mCamera.DOMove(targetpos,time).SetEase(Ease.OutCubic);
	}

	void SetNewPos (Vector3 xTrans, Vector3 yTrans) {
		// The offsets are subtracted, so the scene moves along with the finger.
		Vector3 position = mCamera.position - xTrans - yTrans;

		position.x = Mathf.Clamp(position.x, clampX.x, clampX.y);
		position.z = Mathf.Clamp(position.z, clampY.x, clampY.y);
		currentXZPos += -xTrans-yTrans;
		
		mCamera.position = position;
	}
}
