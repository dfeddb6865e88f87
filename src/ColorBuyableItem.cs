/*
 * Paint option with a full material for the car shop and a second material for other scenes. Its
 * bonus is its only listed property.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ColorBuyableItem : PartBuyableItem
{
    public Material mat;

    public Material lodMat;

    public ColorBuyableItem()
    {
        this.itemType = BuyableItemType.Color;
    }

    /// <summary>
    /// Sets only the shop material; lodMat stays unset.
    /// </summary>
    public ColorBuyableItem(Material material) : this()
    {
        this.mat = material;
    }

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
        // Besides analytics, counts one colour purchase.
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.BuyColor, 1f);
    }

    public Material MaterialForScene()
    {
        if (Constants.Scenes.IsInCarShop())
        {
            return this.mat;
        }
        return this.lodMat;
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
        {
            new ItemProperty("BonusKey", this.itemBonus.PlusPercent(), null)
        };
    }
}
