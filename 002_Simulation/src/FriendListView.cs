using Mothership;
using UnityEngine;

internal sealed class FriendListView : FriendSectionViewBase
{
	public GameObject friendListTemplate;

	public GameObject friendListItemTemplate;

	public GameObject friendListHeaderTemplate;

	internal FriendListPresenter FriendList { get; private set; }

	internal ClanSearchContext CoreDetails { get; private set; }

	internal void SetDataSources(FriendListPresenter friendList, ClanSearchContext coreDetails)
	{
		FriendList = friendList;
		CoreDetails = coreDetails;
	}
}
