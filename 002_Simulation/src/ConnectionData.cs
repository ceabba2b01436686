internal interface ConnectionData
{
    ItemCategory GetItemCategory();

    ItemCategory __n744baa13621727080230e58f() { return GetItemCategory(); }
}
