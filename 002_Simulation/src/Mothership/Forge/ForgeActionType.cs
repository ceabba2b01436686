/*
 * Forge steps that come in initiate and confirm pairs, for removing all items and for forging
 * items.
 */
namespace Mothership.Forge
{
	public enum ForgeActionType
	{
		RemoveAllItemsInitiated,
		RemoveAllItemsConfirmed,
		ForgeItemsInitiate,
		ForgeItemsConfirmed
	}
}
