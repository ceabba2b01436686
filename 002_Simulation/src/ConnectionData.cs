internal interface ConnectionData
{
    ItemCategory GetItemCategory();
}
