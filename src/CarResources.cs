using System.Collections.Generic;
using UnityEngine;

// The parts of a car model that garage items change: the body's renderer (paint, vinyl) and the
// wheels (rims), plus the car's visuals for the race.
public class CarResources : MonoBehaviour
{
	public CarVisuals carVisuals;
	public Renderer body;
	public List<Transform> wheels = new List<Transform>();
}
