using UnityEngine;

// One piece of road; the road runs from startPoint to endPoint.
public class RoadTile : MonoBehaviour
{
	public Transform startPoint;
	public Transform endPoint;
}
