/*
 * Garage view for a wheel disk; preview has MaterialManager put the item's disk transform on the
 * car.
 */
using UnityEngine;

public class DiskBuyableItemView : BuyableItemView
{
    [SerializeField]
    private DiskBuyableItem buyableItem;

    public override BuyableItem BuyableItem
    {
        get
        {
            return this.buyableItem;
        }
    }

    public override void Preview(CarResources car, bool force = false)
    {
        MaterialManager.ChangeDisk(car, this.buyableItem.disk);
    }
}
