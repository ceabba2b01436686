using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class ClanDataEventHandler : SocialEventRequestBase<ResultEntry[]>, IClanDataListener
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.ClanInvitesChanged;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string clanName = (string)eventData.Parameters[(byte)SocialParameterCode.ClanName];
		if (SocialCache.Entries == null)
		{
			SocialCache.Entries = new Dictionary<string, ResultEntry>();
		}
		SocialCache.Entries.Remove(clanName);
		Broadcast(new List<ResultEntry>(SocialCache.Entries.Values).ToArray());
	}
}
