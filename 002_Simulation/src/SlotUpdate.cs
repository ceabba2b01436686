/*
 * Value bundle of an item slot, its index and a list of pending IDs. Copying the struct copies
 * only the list reference, so copies share one list.
 */
using System.Collections.Generic;

internal struct SlotUpdate
{
    internal int slotIndex;

    internal ItemSlot itemData;

    internal List<uint> pendingIds;

    public SlotUpdate(ItemSlot itemData, int slotIndex, List<uint> pendingIds)
    {
        this.slotIndex = slotIndex;
        this.itemData = itemData;
        this.pendingIds = pendingIds;
    }
}
