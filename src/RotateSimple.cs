/*
 * Turns the object continuously, with axis giving degrees per second on each axis.
 */
using UnityEngine;

public class RotateSimple : MonoBehaviour
{
	public Vector3 axis;
	
	void Update () 
	{
		transform.Rotate(this.axis * Time.deltaTime);
	}
}
