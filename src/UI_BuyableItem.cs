/*
 * Shows one shop entry, with its icon, label and optional size override. A click records it as the
 * static lastSelectedItem, previews it if it is a car, and fills the shared BuyItemPanel.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_BuyableItem : MonoBehaviour
{
    public static UI_BuyableItem lastSelectedItem;
    public Image icon;
	public TextMeshProUGUI brandName;

    public Image ItemBgImage;
	public Image boughtImge;

	public Image activeImge;

    public bool overrideSize = false;
    [SerializeField]
    private Vector2 sizeXY;

    [SerializeField]
    Vector3 offset;

    [HideInInspector]
    public BuyableItemView itemView;
    [HideInInspector]
    public bool setAsCurrent;

    public BuyItemPanel panel;

    public virtual void Init(BuyableItemView item)
    {
        this.itemView = item;
        // When both sprites are set, icon wins because it is assigned last.
        if (item.iconSprite != null)
        {
            icon.sprite = item.iconSprite;
        }
		if (item.icon != null)
		{
			icon.sprite = item.icon;
		}
        if (overrideSize)
        {
            icon.rectTransform.sizeDelta = sizeXY;
            // The offset is added in world space each time Init runs.
            icon.rectTransform.position += offset;
        }
        brandName.text = item.label;
    }

    public virtual void OnClick()
    {
        lastSelectedItem = this;
        if (itemView.BuyableItem.itemType == BuyableItemType.Car)
        {
            itemView.Preview(GarageCarController.Instance.CarResources, false);
        }
        panel.Init(itemView);
        loaded();
    }

    /// <summary>
    /// Empty hook that runs after OnClick has filled the panel, for subclasses to override.
    /// </summary>
    public virtual void loaded()
    { }

    private void OnDestroy()
    {
        this.itemView = null;
    }
}
