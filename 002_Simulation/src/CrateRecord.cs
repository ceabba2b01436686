/// <summary>
/// Pairs an item definition with an unsigned quantity, both publicly mutable.
/// </summary>
internal sealed class CrateRecord
{
    public uint Quantity;
    public ItemDefinition Item;

    public CrateRecord(uint quantity, ItemDefinition item)
    {
        Quantity = quantity;
        Item = item;
    }
}
