/*
 * Slides a lens flare along a spline and fades it according to how closely the main camera's
 * forward lines up with the negative of targetObj's right axis. Each frame that dot product is
 * mapped from the flareStart..flareEnd range onto the spline's length to place the flare. Fade
 * bands between the fade and flare thresholds set the brightness for the front or back side.
 */
using UnityEngine;

public class cubeSplineSetter : MonoBehaviour {
	
	public LensFlare flare;
	public Transform targetObj;
	
	public float flareStart = 0.7f;
	public float flareEnd = 0.3f;
	public float fadeStart;
	public float fadeEnd;
	
	public bool frontSide = true;
	public bool backSide;
	public bool reverseDirection;
	
	public BezierSplineComponent splineComponent;
	BaseSpline.SplineIterator m_iter;
	
	// Use this for initialization
	void Start () {
	
		m_iter = splineComponent.Spline.GetIterator();
		m_iter.SetTransform(splineComponent.transform);
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 flareDir = -targetObj.right;
		float flareModDot = Vector3.Dot(flareDir, Camera.main.transform.forward);
		float flareSideDot = Vector3.Dot(flareDir, Camera.main.transform.right);
		
		float neededOffset = GameSystem.mapRange(flareStart, flareEnd, 0, splineComponent.Spline.Length, flareModDot);
		
		// reverseDirection measures the same offset from the other end of the spline.
		if(reverseDirection == true) {
			neededOffset = splineComponent.Spline.Length - neededOffset;
		}
		
		// Brightness is written only inside a fade band, so outside the bands the flare keeps its
		// last brightness. A camera on the disabled side, judged by the sign of flareSideDot, sets
		// it to zero unless the other side is also enabled.
		if(frontSide) {
			if(fadeStart < flareStart) {
				if(flareModDot > fadeStart) {
					float fadeVal = GameSystem.mapRange(flareStart, fadeStart, 0, 1.0f, flareModDot);
					flare.brightness = Mathf.Clamp01(Mathf.Abs(flareStart - fadeStart) + fadeVal);
				}
			}
			
			if(fadeEnd > flareEnd) {
				if(flareModDot < fadeEnd) {
					float fadeVal = GameSystem.mapRange(flareEnd, fadeEnd, 0, 1.0f, flareModDot);
					flare.brightness = Mathf.Clamp01(fadeVal);
				}
			}
			
			if(backSide == false && flareSideDot < 0) {
				flare.brightness = 0;
			}
		}
		
		if(backSide) {
			if(fadeStart > flareStart) {
				if(flareModDot < fadeStart) {
					float fadeVal = GameSystem.mapRange(fadeStart, flareStart, 1.0f, 0, flareModDot);
					flare.brightness = Mathf.Clamp01(Mathf.Abs(fadeStart - flareStart) + fadeVal);
				}
			}
			
			if(fadeEnd < flareEnd) {
				if(flareModDot > fadeEnd) {
					float fadeVal = GameSystem.mapRange(fadeEnd, flareEnd, 1.0f, 0, flareModDot);
					flare.brightness = Mathf.Clamp01(fadeVal);
				}
			}
			
			if(frontSide == false && flareSideDot > 0) {
				flare.brightness = 0;
			}
		}
		
		// The offset is applied through the iterator that Start gave the spline's transform, and
		// the flare is moved to the position it returns.
		m_iter.SetOffset(neededOffset);
		m_iter.Iterate();
		flare.transform.position = m_iter.GetPosition();
		
	}
}
