using System;
using System.Collections.Generic;

// The player's cars (with the parts fitted to them) and the car currently driven; saved as a whole.
[Serializable]
public class Inventory : SaveableClass
{
	public const string StartingCarId = "car_0";

	public List<CarBuyableItem> cars = new List<CarBuyableItem>();
	public string currentCarId = StartingCarId;

	public override string keyToSave { get { return "Inventory"; } }

	public CarBuyableItem CurrentCar
	{
		get { return GetCar(currentCarId) ?? (cars.Count > 0 ? cars[0] : null); }
	}

	// The owned car of that id, or null when the player does not own it.
	public CarBuyableItem GetCar(string id)
	{
		return cars.Find(car => car.id == id);
	}

	// The saved inventory; a fresh player gets the starting car.
	public static Inventory Load()
	{
		var inventory = Load<Inventory>();
		if (inventory.cars.Count == 0)
		{
			var car = StartingCar();
			inventory.cars.Add(car);
			inventory.currentCarId = car.id;
			inventory.MarkAsChanged();
		}
		return inventory;
	}

	// The garage's definition of the starting car where a garage is loaded, else the plain one.
	static CarBuyableItem StartingCar()
	{
		var garage = GarageManager.Instance;
		var view = garage != null ? garage.GetItem(StartingCarId) as CarBuyableItemView : null;
		if (view != null && view.CarBuyableItem != null)
			return (CarBuyableItem)view.CarBuyableItem.Clone();
		return new CarBuyableItem
		{
			id = StartingCarId,
			tier = 1,
			rank = 1,
			capacity = 50,
			buyableItemIds = new List<string>(),
			boughtItemsId = new List<string>()
		};
	}
}
