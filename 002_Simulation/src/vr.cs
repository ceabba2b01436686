using System;
using Mothership.GUI.Social;
using Robocraft.GUI;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class vr : ComponentMessageHandler, IWaitForFrameworkDestruction
{
	private bool _destroyed;

	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	public void OnFrameworkDestroyed()
	{
		_destroyed = true;
	}

	public override void SetView(NotificationsBoxView view)
	{
		base.SetView(view);
		LoadFriends();
	}

	public override void OnGenericMessage(GenericComponentMessage message)
	{
		base.OnGenericMessage(message);
		if (message.Message == MessageType.RefreshData)
		{
			LoadFriends();
		}
	}

	private void LoadFriends()
	{
		FriendListRequest2 request = RequestFactory.Create<FriendListRequest2>();
		request.SetAnswer(new ServiceAnswer<FriendListHolder>(new Action<FriendListHolder>(OnFriendsLoaded)));
		((IServiceRequest)request).Execute();
	}

	private void OnFriendsLoaded(FriendListHolder holder)
	{
		if (_destroyed)
		{
			return;
		}
		bool hasPendingInvites = false;
		foreach (Friend friend in holder.Friends)
		{
			if (friend.InviteStatus == FriendInviteStatus.InvitePending)
			{
				hasPendingInvites = true;
			}
		}
		notificationsBoxView.ShowAlert(hasPendingInvites);
	}
}
