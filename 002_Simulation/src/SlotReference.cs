/// <summary>
/// Pairs a slot identifier with a uint index; both fields are public.
/// </summary>
internal sealed class SlotReference
{
    public UniqueSlotIdentifier slot;
    public uint index;

    public SlotReference()
    {
    }
}
