/*
 * Holds scene references to two cameras and the main BlurEffect.
 */
using UnityEngine;

public class MainCanvasManager : InstanceBehaviour 
{
	public Camera cam;
	public Camera mainCam;

	public BlurEffect mainBlurFX;

}
