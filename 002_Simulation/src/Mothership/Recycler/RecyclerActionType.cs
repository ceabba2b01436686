/*
 * Recycler steps: initiate and confirm pairs for removing all items and for recycling, plus the
 * start of a premium purchase.
 */
namespace Mothership.Recycler
{
	public enum RecyclerActionType
	{
		RemoveAllItemsInitiated,
		RemoveAllItemsConfirmed,
		RecycleItemsInitiate,
		RecycleItemsConfirmed,
		StartPremiumPurchase
	}
}
