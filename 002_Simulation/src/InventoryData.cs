internal interface InventoryData
{
}
