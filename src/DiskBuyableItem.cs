/*
 * Wheel disk option holding the disk model and a fuel factor that CarBuyableItem adds to a car's
 * fuel. It lists fuel and bonus as properties.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class DiskBuyableItem : PartBuyableItem
{
    public Transform disk;

    /// <summary>
    /// Only the excess over 1 counts: 1.25 on a base of 100 gives 125 fuel.
    /// </summary>
    public float fuelBonus = 1f;

    public DiskBuyableItem()
    {
        this.itemType = BuyableItemType.Disk;
    }

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
        {
            new ItemProperty("FuelKey", this.fuelBonus.PlusPercent(), null),
            new ItemProperty("BonusKey", this.itemBonus.PlusPercent(), null)
        };
    }
}
