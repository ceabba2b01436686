/// <summary>
/// Mutable holder for one slot id, which stays zero unless the constructor sets it.
/// </summary>
internal sealed class SlotIdHolder
{
    public uint slotId;

    public SlotIdHolder()
    {
    }

    public SlotIdHolder(uint slotId)
    {
        this.slotId = slotId;
    }
}
