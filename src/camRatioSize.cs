/*
 * Widens the object's local x scale by the camera's aspect ratio, plus 0.01, once at start.
 */
using UnityEngine;

public class camRatioSize : MonoBehaviour {
	
	public Camera _camera;


	// Use this for initialization
	void Start () {
		
		Vector3 v = transform.localScale;
		v.x *= _camera.aspect;
		v.x += 0.01f;
		
		transform.localScale = v;
	
	}
}
