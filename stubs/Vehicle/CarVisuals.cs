// Stand-in for the vehicle asset's CarVisuals (holds the car's effects and lights as the scene wires them; no rendering).
using UnityEngine;

public class CarVisuals : MonoBehaviour
{
    public ParticleSystem crashEffect;
    public ParticleSystem sparksEffect;
    public ParticleSystem sparksStayEffect;
    public Collider[] ignoredColliders;
    public Renderer bobyMesh;
    public Renderer MeshFR;
    public GameObject backFlares;
    public GameObject backReflectionFlares;
    public GameObject lightBeam;
    public GameObject lightPoint;

    // Puts the car's lights back as at the start of a run: head and rear lights on, brake lights off.
    public void setupVisuals()
    {
        lightBeam.SetActive(true);
        lightPoint.SetActive(true);
        backReflectionFlares.SetActive(true);
        backFlares.SetActive(false);
    }
}
