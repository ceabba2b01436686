using Mothership;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class PartyService
{
	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	[Inject]
	internal PartyPopupMenu PopupMenu { private get; set; }

	public void HandleMessage(object message, PartyGUIView view)
	{
		if (message is ClickEventData)
		{
			ShowMemberMenu((ClickEventData)message, view);
		}
		else if (message is PartyMenuEntry)
		{
			PartyMenuEntry entry = (PartyMenuEntry)message;
			if (entry.partyPopupItem == PartyPopupMenuItems.LeaveParty)
			{
				RequestFactory.Create<ISessionRefreshRequest>().SetAnswer(new ServiceAnswer(OnRequestFailed)).Execute();
			}
			else if (entry.partyPopupItem == PartyPopupMenuItems.RemoveFromParty || entry.partyPopupItem == PartyPopupMenuItems.CancelPendingInvitation)
			{
				RequestFactory.Create<IPlayerNameRequest, string>(entry.key).SetAnswer(new ServiceAnswer(OnRequestFailed)).Execute();
			}
		}
	}

	private void ShowMemberMenu(ClickEventData click, PartyGUIView view)
	{
		SquadRoster party = SocialCache.squadRoster;
		if (!party.IsGroup() || click.index >= party.MemberCount())
		{
			view.Broadcast(new WidgetHolder(click.widget));
			return;
		}
		LobbyPlayer member = party.Members()[click.index];
		PartyPopupMenuItems items;
		if (member.Name == Authentication.User.Instance().Username)
		{
			items = PartyPopupMenuItems.LeaveParty | PartyPopupMenuItems.ChangeAvatar;
		}
		else if (!party.CanEdit())
		{
			return;
		}
		else
		{
			items = member.ReadyState == LobbyPlayer.PlayerReadyState.Invited ? PartyPopupMenuItems.CancelPendingInvitation : PartyPopupMenuItems.RemoveFromParty;
		}
		PopupMenu.OnPayloadReceived(new PartyPopupMenuEntry(click.widget, member.Name, items));
	}

	private void OnRequestFailed(ServiceBehaviour behaviour)
	{
		Utility.Console.LogError(behaviour.errorBody, false);
	}
}
