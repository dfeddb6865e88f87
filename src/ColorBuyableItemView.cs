/*
 * Garage view for a paint. Preview picks the material for the current scene and has
 * MaterialManager switch the car to it, passing force on.
 */
using UnityEngine;

public class ColorBuyableItemView : BuyableItemView
{
    [SerializeField]
    private ColorBuyableItem buyableItem;

    public void SetBuyableItem(ColorBuyableItem item)
    {
        this.buyableItem = item;
    }

    public ColorBuyableItem ColorBuyableItem
    {
        get
        {
            return this.buyableItem;
        }
    }

    public override BuyableItem BuyableItem
    {
        get
        {
            return this.buyableItem;
        }
    }

    public override void Preview(CarResources car, bool force = false)
    {
        // In the car shop this is mat, elsewhere lodMat.
        Material mat = this.buyableItem.MaterialForScene();
        MaterialManager.ChangeColorAnimating(car, mat, force);
    }
}
