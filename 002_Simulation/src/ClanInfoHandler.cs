/*
 * Applies clan-data-changed events to the shared cached clan info. Each of the two known fields is
 * overwritten only when the event carries its key, so absent keys keep their cached values. The
 * cached object is broadcast after every event, even one carrying neither key.
 */
using ParameterCode = SocialServiceLayer.Photon.SocialParameterCode;
using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class ClanInfoHandler : SocialEventRequestBase<ClanInfo>, IEventListener, IEventHandler3<ClanInfo>, ClanAvatarUpdate
{
    protected override void OnEventReceived(EventData eventData)
    {
        var parameters = eventData.Parameters;

        if (parameters.ContainsKey((byte)ParameterCode.ClanDescription))
        {
            SocialCache.clanInfo.ClanDescription =
                (string)parameters[((byte)ParameterCode.ClanDescription)];
        }

        if (parameters.ContainsKey((byte)ParameterCode.ClanType))
        {
            // The value must be a boxed int; the unboxing cast throws InvalidCastException on any
            // other type.
            SocialCache.clanInfo.ClanType =
                ((ClanType)(int)parameters[((byte)ParameterCode.ClanType)]);
        }

        Broadcast(SocialCache.clanInfo);
    }

    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.ClanDataChanged;
    }
}
