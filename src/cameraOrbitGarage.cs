using UnityEngine;

// Orbits the garage camera around the target with one-finger swipes. A swipe turns the camera on an
// axis only once it has gone further than that axis' threshold (GUI_CameraStateSwitcher sets them).
public class cameraOrbitGarage : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float xSpeed = 0.2f;
	public float ySpeed = 0.1f;
	public float yMinLimit = 5f;
	public float yMaxLimit = 60f;
	public float xTreshholdSwipe = 360f;
	public float yTreshholdSwipe = 200f;

	float x;
	float y;
	Vector2 swipe;
	bool orbitX;
	bool orbitY;

	void Start()
	{
		x = transform.eulerAngles.y;
		y = transform.eulerAngles.x;
	}

	void LateUpdate()
	{
		if (target == null)
			return;
		if (Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				swipe = Vector2.zero;
				orbitX = orbitY = false;
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				swipe += touch.deltaPosition;
				orbitX |= Mathf.Abs(swipe.x) > xTreshholdSwipe;
				orbitY |= Mathf.Abs(swipe.y) > yTreshholdSwipe;
				if (orbitX)
					x += touch.deltaPosition.x * xSpeed;
				if (orbitY)
					y = Mathf.Clamp(y - touch.deltaPosition.y * ySpeed, yMinLimit, yMaxLimit);
			}
		}
		Quaternion rotation = Quaternion.Euler(y, x, 0f);
		transform.rotation = rotation;
		transform.position = target.position + rotation * new Vector3(0f, 0f, -distance);
	}
}
