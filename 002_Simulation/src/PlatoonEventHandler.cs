using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonEventHandler : SocialEventBase, IPlatoonEventListener
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.PlatoonDisbanded;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		SocialCache.squadRoster = new SquadRoster();
		InvokeAll();
		GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
	}
}
