/*
 * Scene component that wraps a BuyableItem supplied by a subclass and lets subclasses preview it
 * on a car.
 */
using UnityEngine;

public abstract class BuyableItemView : MonoBehaviourExt
{
    public Sprite icon;

    public Sprite iconSprite;

    public string label;

    public string shortLabel;

    public string Id
    {
        get
        {
            return this.BuyableItem.id;
        }
    }

    public abstract BuyableItem BuyableItem { get; }

    public void setItemId(string id)
    {
        // Writes straight into the wrapped item.
        this.BuyableItem.id = id;
    }

    public abstract void Preview(CarResources car, bool force = false);
}
