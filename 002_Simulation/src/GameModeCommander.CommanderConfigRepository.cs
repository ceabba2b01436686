/// <summary>
/// Read-only struct wrapping an int so a slot index has its own type.
/// </summary>
internal struct SlotIndex
{
    public readonly int value;

    public SlotIndex(int value)
    {
        this.value = value;
    }
}
