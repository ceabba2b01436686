/*
 * Handles the platoon-invite-received social event by reading the inviter name, a flag and an int
 * from the event parameters. It stores them as a NamedPosition in SocialCache and broadcasts the
 * result of its Clone().
 */
using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;

internal sealed class PlatoonInviteEventHandler : SocialEventRequestBase<NamedPosition>, IPlatoonInviteEventHandler
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.PlatoonInviteReceived;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        var parameters = eventData.Parameters;
        var platoonLeaderPlayerName = (string)parameters[(byte) SocialParameterCode.InviterName];
        // Each parameter is cast directly, so a missing key or a value of another type throws
        // rather than being skipped.
        var hasVehicle = (bool)parameters[(byte)SocialParameterCode.UseCustomAvatar];
        var playerRole = (int)parameters[(byte)SocialParameterCode.AvatarId];
        var vehicleWeight = new FeatureToggle(hasVehicle, playerRole);
        SocialCache.namedPosition = new NamedPosition(platoonLeaderPlayerName, vehicleWeight);
        Broadcast(SocialCache.namedPosition.Clone());
    }
}
