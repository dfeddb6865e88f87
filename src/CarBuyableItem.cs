/*
 * Holds a buyable car and the ids of the parts fitted to it, one slot per item type, indexed by
 * the type's numeric value. Health, fuel and the bonus percentage are worked out lazily from the
 * fitted vinyl, the fitted disk and every slot. They are cached in fields where a negative value
 * means stale. ResetStats clears that cache, and the Slots getter calls it whenever it pads a
 * short list to ten entries. Item data comes from GarageManager and slot bonuses from
 * GarageItemsObserver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class CarBuyableItem : BuyableItem, ICloneable
{
    public int tier;

    public int rank;

    public int capacity;

    public int ItemBonus;

    public List<string> buyableItemIds;

    public int priority;

    public List<string> boughtItemsId;

    public int baseCarHealth = 100;

    /// <summary>
    /// A negative value marks the cache as stale, so the next read of Health recounts it.
    /// </summary>
    private float healthBonus = -1f;

    private float fuelBonus = -1f;

    private float carBonus = -1f;

    public int baseCarFuel = 100;

    [SerializeField]
    private List<string> slots = new List<string>();

    public CarBuyableItem()
    {
        this.itemType = BuyableItemType.Car;
    }

    public bool CarContains(BuyableItem item)
    {
        if (item.itemType == BuyableItemType.Car)
        {
            return item.id == this.id;
        }
        return this.GetIdInSlot(item.itemType) == item.id;
    }

    public string GetIdInSlot(BuyableItemType type)
    {
        // Goes through Slots so a short saved list is padded before indexing; the type's value
        // must stay below ten.
        return this.Slots[(int)type];
    }

    public BuyableItem GetItemInSlot(BuyableItemType type)
    {
        string idInSlot = this.GetIdInSlot(type);
        // An empty slot returns null without a GarageManager lookup.
        if (string.IsNullOrEmpty(idInSlot))
        {
            return null;
        }
        return GarageManager.Instance.GetItem(idInSlot).BuyableItem;
    }

    public float Health
    {
        get
        {
            if (this.healthBonus < 0f)
            {
                this.CountHealthBonus();
            }
            // Example: a vinyl with healthBonus 1.2 on base 100 gives 1.2 * 100 = 120.
            return this.healthBonus * this.baseCarHealth;
        }
    }

    private void CountHealthBonus()
    {
        // The slot is read first: padding the slots resets the cached stats.
        BuyableItem itemInSlot = this.GetItemInSlot(BuyableItemType.Vynil);
        this.healthBonus = 1f;
        if (itemInSlot != null)
        {
            VynilBuyableItem vynilBuyableItem = itemInSlot as VynilBuyableItem;
            // Only the part's excess over 1 is added, so a factor of 1.2 makes healthBonus 1.2.
            this.healthBonus += vynilBuyableItem.healthBonus - 1f;
        }
    }

    public void ResetStats()
    {
        this.fuelBonus = -1f;
        this.carBonus = -1f;
        this.healthBonus = -1f;
    }

    public float Fuel
    {
        get
        {
            if (this.fuelBonus < 0f)
            {
                this.CountFuel();
            }
            // Example: a disk with fuelBonus 1.25 on base 100 gives 125.
            return this.fuelBonus * this.baseCarFuel;
        }
    }

    private void CountFuel()
    {
        // The slot is read first: padding the slots resets the cached stats.
        BuyableItem itemInSlot = this.GetItemInSlot(BuyableItemType.Disk);
        this.fuelBonus = 1f;
        if (itemInSlot != null)
        {
            DiskBuyableItem diskBuyableItem = itemInSlot as DiskBuyableItem;
            this.fuelBonus += diskBuyableItem.fuelBonus - 1f;
        }
    }

    public float CarBonus
    {
        get
        {
            if (this.carBonus < 0f)
            {
                this.CountBonus();
            }
            // In percent: a car at 1.1 with a part at 1.1 gives 20.
            return Mathf.RoundToInt((this.carBonus - 1f) * 100f);
        }
    }

    private void CountBonus()
    {
        // Starts from the car's own factor and adds each part's excess over 1. It reads the raw
        // field, so no padding happens here. Example: 1.1 plus a part at 1.05 gives 1.15, which
        // CarBonus reports as 15.
        this.carBonus = this.itemBonus;
        foreach (string slotId in this.slots)
        {
            if (!string.IsNullOrEmpty(slotId))
            {
                // The bonus comes from GarageItemsObserver, not from the item's own itemBonus, and
                // unknown ids are skipped.
                GarageItem item = GarageItemsObserver.Instance.GetItem(slotId);
                if (item != null)
                {
                    this.carBonus += item.bonus - 1f;
                }
            }
        }
    }

    public List<string> Slots
    {
        get
        {
            // Ten is the slot count every index in this class relies on.
            if (this.slots.Count >= 10)
            {
                return this.slots;
            }
            // Padding builds a copy, swaps it in, and drops the cached stats.
            List<string> list = this.slots.ToList<string>();
            while (list.Count < 10)
            {
                list.Add(string.Empty);
            }
            this.slots = list;
            this.ResetStats();
            return this.slots;
        }
    }

    public override bool CanBeUsed(string carId)
    {
        return true;
    }

    public override void MarkAsBought()
    {
        // Sends the purchase to analytics and counts one car purchase.
        GameAnalyticsEvents.Buy(this);
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.BuyCar, 1f);
    }

    public override List<ItemProperty> GetProperties()
    {
        // Base fuel and health are shown as plain numbers; the bonus goes through PlusPercent.
        return new List<ItemProperty>
        {
            new ItemProperty("FuelKey", this.baseCarFuel.ToString(), null),
            new ItemProperty("HealthKey", this.baseCarHealth.ToString(), null),
            new ItemProperty("BonusKey", this.itemBonus.PlusPercent(), null)
        };
    }

    public object Clone()
    {
        return this.DeepClone<CarBuyableItem>();
    }

    /// <summary>
    /// Previews every fitted part on the given car with force set; empty slots and ids
    /// GarageManager returns null for are skipped.
    /// </summary>
    public void Preview(CarResources car)
    {
        foreach (string id in this.Slots)
        {
            if (!string.IsNullOrEmpty(id))
            {
                BuyableItemView item = GarageManager.Instance.GetItem(id);
                if (item != null)
                {
                    item.Preview(car, true);
                }
            }
        }
    }
}
