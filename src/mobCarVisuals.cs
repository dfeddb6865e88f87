/*
 * Holds references to a car's light beam, its front and back flares with their reflections, and a
 * reflection LOD object; it has no behaviour of its own.
 */
using UnityEngine;

public class mobCarVisuals : MonoBehaviour {
	
	public GameObject lightBeam;
	
	public GameObject[] frontFlares;
	public GameObject[] frontFlaresReflections;
	
	public GameObject[] backFlares;
	public GameObject[] backFlaresReflections;
	
	public GameObject reflectionLOD;
}
