/// <summary>
/// Mutable holder for a single UniqueSlotIdentifier.
/// </summary>
internal sealed class SlotHolder
{
    public UniqueSlotIdentifier Slot;
}
