internal static class EntityGroupMapper
{
    const int SizeBits = 16;
    const int SizeMask = (1 << SizeBits) - 1;

    public static int mod(ItemCategory category, ItemSize size)
    {
        return ((int)category << SizeBits) | ((int)size & SizeMask);
    }

    public static int mod(ItemDescriptor itemDescriptor)
    {
        return mod(itemDescriptor.itemCategory, itemDescriptor.itemSize);
    }

    public static void mof(int key, out int size)
    {
        size = key & SizeMask;
    }

    public static void FromKey(int key, out int category, out int size)
    {
        category = key >> SizeBits;
        size = key & SizeMask;
    }

    public static void GetItemCategoryAndItemSize(int key, out int category, out int size)
    {
        FromKey(key, out category, out size);
    }

    public static int GetGroupId(ItemCategory category, ItemSize size)
    {
        return mod(category, size);
    }

    public static int GetGroupId(ItemDescriptor itemDescriptor)
    {
        return mod(itemDescriptor);
    }

    public static int CalculateModuleId(ItemCategory category, ItemSize size)
    {
        return mod(category, size);
    }

    public static int GetItemIDByCategory(ItemCategory category, ItemSize size)
    {
        return mod(category, size);
    }

    public static int MakeKey(ItemDescriptor itemDescriptor)
    {
        return mod(itemDescriptor);
    }

    public static int ToKey(ItemDescriptor itemDescriptor)
    {
        return mod(itemDescriptor);
    }

    public static int GetItemCategory(ItemDescriptor itemDescriptor)
    {
        return (int)itemDescriptor.itemCategory;
    }

    public static int GetHash(ItemDescriptor itemDescriptor)
    {
        return mod(itemDescriptor);
    }

    public static int ModifierIDFromItemDescriptor(ItemDescriptor itemDescriptor)
    {
        return mod(itemDescriptor);
    }

    public static void GetItemCategoryAndItemSize(ItemDescriptor itemDescriptor, out ItemCategory category, out ItemSize size)
    {
        category = itemDescriptor.itemCategory;
        size = itemDescriptor.itemSize;
    }
}
