using System.Collections.Generic;
using UnityEngine;

// Fills the shop list with one button per item of the chosen kind (parts: only those that fit the
// previewed car). The static index, when set, picks that button once the list is built.
public class UI_BuyableItemsManager : MonoBehaviour
{
	public static int index = -1;

	public UI_BuyableItem buttonPrefab;
	public Transform content;
	public BuyItemPanel panel;
	public List<GameObject> mButtons = new List<GameObject>();

	public void ShowCars() { Show(BuyableItemType.Car); }
	public void ShowColors() { Show(BuyableItemType.Color); }
	public void ShowDisks() { Show(BuyableItemType.Disk); }

	public void Show(BuyableItemType type)
	{
		foreach (GameObject button in mButtons)
			Destroy(button);
		mButtons.Clear();
		CarBuyableItem car = GarageCarController.Instance.Car;
		foreach (BuyableItemView view in GarageManager.Instance.items)
		{
			BuyableItem item = view.BuyableItem;
			if (item.itemType != type || (type != BuyableItemType.Car && car != null && !item.CanBeUsed(car.id)))
				continue;
			UI_BuyableItem button = Instantiate(buttonPrefab);
			button.transform.SetParent(content, false);
			button.panel = panel;
			button.Init(view);
			mButtons.Add(button.gameObject);
		}
		if (index >= 0 && index < mButtons.Count)
		{
			mButtons[index].GetComponent<UI_BuyableItem>().OnClick();
		}
		index = -1;
	}
}
