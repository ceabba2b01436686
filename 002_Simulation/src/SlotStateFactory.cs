/// <summary>
/// Builds a slot's HitTarget. An enabled block gets remaining = capacity + bonus − used (for
/// example 10 + 2 − 3 = 9) and is marked full only when used is zero. A disabled block gets zero
/// and is not full.
/// </summary>
static class SlotStateFactory
{
    internal static HitTarget CreateSlotState(int slotIndex, Block block, int usedCount)
    {
        var slotState = new HitTarget();

        slotState.slotIndex = slotIndex;
        slotState.blockType = block.type;

        if (!block.IsDisabled())
        {
            slotState.remainingCount = block.capacity + block.bonusCapacity - usedCount;
            slotState.isFull = usedCount == 0;
        }
        else
        {
            slotState.remainingCount = 0;
            slotState.isFull = false;
        }

        return slotState;
    }
}
