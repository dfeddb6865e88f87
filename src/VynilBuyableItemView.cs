/*
 * Garage view for a vinyl; preview loads the named texture from Resources and has MaterialManager
 * apply it.
 */
using UnityEngine;

public class VynilBuyableItemView : BuyableItemView
{
    [SerializeField]
    private VynilBuyableItem buyableItem;

    public override BuyableItem BuyableItem
    {
        get
        {
            return this.buyableItem;
        }
    }

    public override void Preview(CarResources car, bool force = false)
    {
        string path = "Garage/Vynil/Textures/" + this.buyableItem.textureName;
        // A missing asset, or one that is not a texture, gives null here.
        Texture2D texture = Resources.Load(path) as Texture2D;
        MaterialManager.ChangeVynil(car, texture);
    }
}
