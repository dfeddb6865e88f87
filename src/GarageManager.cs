using System.Collections.Generic;
using UnityEngine;

// Holds every garage item view and the race (LOD) model of each car. The first one lives on across
// scene loads, since races look up the player's car and parts through it; later copies remove themselves.
public class GarageManager : MonoBehaviour
{
	public static GarageManager Instance { get; private set; }

	public List<BuyableItemView> items = new List<BuyableItemView>();
	// Race models, each named by its car id.
	public List<GameObject> carLODs = new List<GameObject>();

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public BuyableItemView GetItem(string id)
	{
		return items.Find(view => view.Id == id);
	}

	public GameObject GetCarLOD(string id)
	{
		return carLODs.Find(lod => lod.name == id);
	}
}
