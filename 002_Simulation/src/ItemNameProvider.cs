internal sealed class ItemNameProvider
{
    public string GetWeaponSpriteName(int itemDescriptorKey)
    {
        int itemCategory;
        int itemSize;
        EntityGroupMapper.GetItemCategoryAndItemSize(itemDescriptorKey, out itemCategory, out itemSize);
        return GetWeaponSpriteName(itemCategory, itemSize);
    }

    public string GetWeaponSpriteName(int itemCategory, int itemSize)
    {
        return string.Concat(((ItemCategory)itemCategory).ToString(), ((ItemSize)itemSize).ToString());
    }
}
