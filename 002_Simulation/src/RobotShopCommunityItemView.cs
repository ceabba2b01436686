using Mothership;
using UnityEngine;

internal sealed class RobotShopCommunityItemView : MonoBehaviour
{
	public UILabel robotName;

	public UILabel creatorName;

	public RobotShopRating rating;

	public RobotShopItemBroadcaster buyButton;

	public void SetData(RobotShopItemState item, int index, Transform listener)
	{
		robotName.text = item.GetShopItem().GetName();
		creatorName.text = item.GetShopItem().GetHost();
		rating.Set(item.GetShopItem().GetRating());
		buyButton.listener = listener;
		buyButton.sendValue = index;
		item.SetCommunityView(this);
	}
}
