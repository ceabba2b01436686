internal sealed class SlotHandle
{
    public readonly UniqueSlotIdentifier slot;
    public readonly uint identifier;
    public readonly uint version;

    public SlotHandle(UniqueSlotIdentifier slot, uint identifier, uint version)
    {
        this.slot = slot;
        this.identifier = identifier;
        this.version = version;
    }
}
