/*
 * Garage view for a car. Preview loads the garage model and hands it to GarageCarController with
 * the car data. Apply and Revert change or re-show the part in one slot of the wrapped car.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarBuyableItemView : BuyableItemView
{
    [SerializeField]
    private CarBuyableItem car;

    public override BuyableItem BuyableItem
    {
        get
        {
            return this.car;
        }
    }

    public CarBuyableItem CarBuyableItem
    {
        get
        {
            return this.car;
        }
        set
        {
            this.car = value;
        }
    }

    public override void Preview(CarResources carResource, bool force = false)
    {
        // Prefers the inventory's entry for this id, falling back to the serialized car.
        CarBuyableItem carBuyableItem = DataModel.Inventory.GetCar(this.Id) ?? this.CarBuyableItem;
        CarResources car = AssetsLoader.LoadGarageCar(this.Id);
        GarageCarController.Instance.PreviewCar(this, carBuyableItem, car);
    }

    public void Apply(BuyableItem item)
    {
        // Writes through the padded slot list, so the wrapped car's own data changes.
        this.car.Slots[(int)item.itemType] = item.id;
    }

    public void Revert(BuyableItemType itemType, string itemId = "")
    {
        List<string> slots = this.car.Slots;
        string idInSlot = slots[(int)itemType];
        // When the slot already holds the given id there is nothing to show. Otherwise the part
        // really fitted there is previewed on the garage car again.
        if (idInSlot == itemId)
        {
            return;
        }
        BuyableItemView item = GarageManager.Instance.GetItem(idInSlot);
        if (item == null)
        {
            return;
        }
        item.Preview(GarageCarController.Instance.CarResources, false);
    }
}
