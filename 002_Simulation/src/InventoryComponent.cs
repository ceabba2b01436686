internal interface InventoryComponent
{
}
