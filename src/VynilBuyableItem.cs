/*
 * Vinyl decal option naming a texture and a health factor that CarBuyableItem adds to a car's
 * health. It lists health and bonus as properties.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class VynilBuyableItem : PartBuyableItem
{
    public string textureName;

    /// <summary>
    /// Only the excess over 1 counts: 1.2 on a base of 100 gives 120 health.
    /// </summary>
    public float healthBonus = 1f;

    public VynilBuyableItem()
    {
        this.itemType = BuyableItemType.Vynil;
    }

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
        {
            new ItemProperty("HealthKey", this.healthBonus.PlusPercent(), null),
            new ItemProperty("BonusKey", this.itemBonus.PlusPercent(), null)
        };
    }
}
