/*
 * Fittable part usable on every car when universal, otherwise only on the car ids it lists.
 */
using System;
using System.Linq;

public abstract class PartBuyableItem : BuyableItem
{
    public string[] carIds;

    public bool universal;

    public override bool CanBeUsed(string carId)
    {
        return this.universal || this.carIds.Contains(carId);
    }
}
