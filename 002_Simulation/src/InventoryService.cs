internal sealed class InventoryService
{
}
