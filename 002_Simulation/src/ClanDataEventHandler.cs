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
		if (SocialCache.resultCache == null)
		{
			SocialCache.resultCache = new Dictionary<string, ResultEntry>();
		}
		SocialCache.resultCache.Remove(clanName);
		Broadcast(new List<ResultEntry>(SocialCache.resultCache.Values).ToArray());
	}
}
