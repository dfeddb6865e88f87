using UnityEngine;

public class rotate: MonoBehaviour {

	public Vector3 axis;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// axis is degrees per second, scaled by frame time.
	/// </summary>
	void LateUpdate() {
		transform.Rotate(axis * Time.deltaTime);
	}

}
