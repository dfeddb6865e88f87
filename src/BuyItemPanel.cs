using System.Collections.Generic;
using TMPro;
using UnityEngine;

// Details of the selected shop item: its label, one caption/value row per item property (rows
// beyond the item's properties are hidden) and its price.
public class BuyItemPanel : MonoBehaviour
{
	public TextMeshProUGUI label;
	public TextMeshProUGUI[] captions;
	public TextMeshProUGUI[] values;
	public TextMeshProUGUI price;

	public void Init(BuyableItemView view)
	{
		label.text = view.label;
		List<ItemProperty> properties = view.BuyableItem.GetProperties();
		for (int i = 0; i < captions.Length; i++)
		{
			bool shown = i < properties.Count;
			captions[i].gameObject.SetActive(shown);
			values[i].gameObject.SetActive(shown);
			if (!shown)
				continue;
			ItemProperty property = properties[i];
			captions[i].text = Localization.Get(property.caption);
			values[i].text = property.money == null ? property.value : property.value + " " + property.money;
		}
		Price cost = view.BuyableItem.price;
		price.text = cost.canBuyForCash ? cost.gold.ToString() : cost.premium.ToString();
	}
}
