internal static class EntityGroupMapper
{
    const int SizeBits = 16;
    const int SizeMask = (1 << SizeBits) - 1;

    public static void mof(int key, out int size)
    {
        size = key & SizeMask;
    }

    public static void GetItemCategoryAndItemSize(int key, out int category, out int size)
    {
        category = key >> SizeBits;
        size = key & SizeMask;
    }

    public static int GetGroupId(ItemCategory category, ItemSize size)
    {
        return ((int)category << SizeBits) | ((int)size & SizeMask);
    }

    public static int GetGroupId(ItemDescriptor itemDescriptor)
    {
        return GetGroupId(itemDescriptor.itemCategory, itemDescriptor.itemSize);
    }

    public static int GetItemCategory(ItemDescriptor itemDescriptor)
    {
        return (int)itemDescriptor.itemCategory;
    }

    public static void GetItemCategoryAndItemSize(ItemDescriptor itemDescriptor, out ItemCategory category, out ItemSize size)
    {
        category = itemDescriptor.itemCategory;
        size = itemDescriptor.itemSize;
    }
}
