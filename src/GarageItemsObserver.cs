// A garage item's bonus as seen from the items the GarageManager holds.
public class GarageItem
{
	public readonly float bonus;

	public GarageItem(float bonus)
	{
		this.bonus = bonus;
	}
}

public class GarageItemsObserver
{
	static GarageItemsObserver instance;

	public static GarageItemsObserver Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GarageItemsObserver();
			}
			return instance;
		}
	}

	// null when no item has that id.
	public GarageItem GetItem(string id)
	{
		BuyableItemView view = GarageManager.Instance.GetItem(id);
		return view == null ? null : new GarageItem(view.BuyableItem.itemBonus);
	}
}
