/// <summary>
/// Fixed caption, value and optional money text for one row of an item's property list.
/// </summary>
public class ItemProperty
{
    public readonly string value;

    public readonly string caption;

    public readonly string money;

    public ItemProperty(string caption, string value, string money = null)
    {
        this.caption = caption;
        this.value = value;
        this.money = money;
    }
}
