/*
 * Turns the object in discrete jumps of angle along axis, once every delay seconds.
 */
using UnityEngine;

public class RotateSteps : MonoBehaviour
{
	public Vector3 axis;
	public float angle = 22.5f;
	public float delay = 0.2f;
	
    private float timer;

	void Update () 
	{
		this.timer += Time.deltaTime;
		if (this.timer > this.delay)
		{
			// Resetting to zero rather than subtracting delay drops the overshoot, so steps drift
			// slightly later than an exact interval.
			this.timer = 0f;
			transform.Rotate(this.axis * this.angle);
		}
	}
}
