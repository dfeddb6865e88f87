using UnityEngine;

// Shows the previewed car on this object's spot, one car at a time.
public class GarageCarController : MonoBehaviour
{
	public static GarageCarController Instance { get; private set; }

	public CarResources CarResources { get; private set; }
	public CarBuyableItem Car { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	// On entering the garage the player's current car is shown.
	void Start()
	{
		if (CarResources != null || !DataModel.IsInitialized || DataModel.Inventory.CurrentCar == null)
			return;
		BuyableItemView view = GarageManager.Instance.GetItem(DataModel.Inventory.CurrentCar.id);
		if (view != null)
		{
			view.Preview(null, true);
		}
	}

	public void PreviewCar(CarBuyableItemView view, CarBuyableItem car, CarResources res)
	{
		if (CarResources != null && CarResources != res)
		{
			Destroy(CarResources.gameObject);
		}
		Car = car;
		CarResources = res;
		res.transform.parent = transform;
		res.transform.localPosition = Vector3.zero;
		res.transform.localRotation = Quaternion.identity;
		car.Preview(res);
	}
}
