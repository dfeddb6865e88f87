/*
 * Each frame pins a shadow to a fixed world height, lays it flat facing down along its parent's
 * forward or backward axis, and fades it as its unpinned height rises.
 */
using UnityEngine;

public class ShadowBob: MonoBehaviourExt {
	public float offset = 0.1f;
	public float yCoord;
	private Vector3 earth;
	private Vector3 initialPos;
	private Color color;
	public bool forward = true;

	// Use this for initialization
	private void Start () {
		initialPos = transform.localPosition;
		color = Color.black;
	}

	// Update is called once per frame
	private void Update () {
		// Resetting to the start pose first makes earth.y report where the object sits before
		// pinning, and that height drives the fade below.
		transform.localPosition = initialPos;

		earth = transform.position;

		float prevY = earth.y;

		earth.y = yCoord + offset;

		transform.position = earth;

		if (forward) {
			transform.rotation = Quaternion.LookRotation(-Vector3.up,transform.parent.forward);
		}
		else {
			transform.rotation = Quaternion.LookRotation(-Vector3.up,-transform.parent.forward);
		}

		if (prevY > 0.1f) {
			// Above 0.1 the alpha falls linearly, e.g. prevY 1.5 gives 0.5.
			color.a = 1f - prevY / 3f;
		}
		else {
			color.a = 1f;
		}

		if( renderer != null)
			renderer.material.color = color;
	}
}
