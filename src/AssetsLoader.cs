using UnityEngine;

public static class AssetsLoader
{
	// Garage car models are prefabs under Resources/Cars, named by car id.
	public static CarResources LoadGarageCar(string id)
	{
		GameObject prefab = Resources.Load("Cars/" + id) as GameObject;
		GameObject car = Object.Instantiate(prefab);
		return car.GetComponent<CarResources>();
	}
}
