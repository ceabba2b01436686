/*
 * Turns an incoming Photon clan invite event into a ResultEntry and stores it in the shared
 * SocialCache.resultCache, keyed by its Description. It then raises the event with both the new
 * invite and every cached entry. Each parameter key read below must be present with the cast type;
 * a missing key throws from the dictionary lookup.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

sealed class ClanInviteReceivedHandler : SocialEventMessageBase<ResultEntry, ResultEntry[]>, IEventListener, IEventHandler<ResultEntry, ResultEntry[]>, IClanInviteListener
{
    public override SocialEventCode GetSocialEventCode()
    {
        return SocialEventCode.ClanInviteReceived;
    }

    protected override void OnEventReceived(EventData photonEvent)
    {
        Dictionary<byte, object> eventParameters = photonEvent.Parameters;

        ResultEntry clanInvitation;

        var clanName = (string) eventParameters[1];
        var inviterName = (string) eventParameters[31];
        int clanLevel = (int) eventParameters[35];
        var requestCanceled = (bool) eventParameters[13];
        var operationErrorCode = (int) eventParameters[14];

        var webServicesInfo = new FeatureToggle(requestCanceled, operationErrorCode);
        clanInvitation = new ResultEntry(clanName, inviterName, clanLevel, webServicesInfo);

        // A second invite with the same Description is not stored again, but it is still raised as
        // the new entry.
        if (!SocialCache.resultCache.ContainsKey(clanInvitation.Description))
        {
            SocialCache.resultCache.Add(clanInvitation.Description, clanInvitation);
        }

        RaiseEvent(clanInvitation, SocialCache.resultCache.Values.ToArray());
    }
}
