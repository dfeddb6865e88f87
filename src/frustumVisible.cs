using UnityEngine;

public class frustumVisible : MonoBehaviour {
	
	public bool isVisible;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Bounds are tested against the main camera's frustum every frame, whether or not the
		// object is actually drawn.
		isVisible = IsVisibleFrom(renderer, Camera.main);
	}
	
	public bool IsVisibleFrom(Renderer renderer, Camera camera)
	{
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
		return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
	}
}
