/*
 * Base data for anything sold in the garage: its type, id, price, bonus factor and minimum level.
 * Subclasses decide which cars can use it and what buying it does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class BuyableItem : SerializableClass
{
    public BuyableItemType itemType;

    public string id = string.Empty;

    public Price price = new Price();

    public float itemBonus = 1f;

    [SerializeField]
    private int minLevel = 1;

    public virtual List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>();
    }

    public bool MinLevelOk
    {
        get
        {
            // Checked against the current level on every read.
            return this.minLevel <= LevelManager.Instance.Level;
        }
    }

    public abstract bool CanBeUsed(string carId);

    public abstract void MarkAsBought();
}
