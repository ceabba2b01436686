/*
 * Squad roster social event handler that reports SocialEventCode.NotUsed; any event passed to
 * OnEventReceived ends in a NotImplementedException.
 */
using System;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class SocialEventHandler : SocialEventRequestBase<SquadRoster>, IEventListener, IEventHandler3<SquadRoster>, LoadoutChangedEvent
{
    protected override void OnEventReceived(EventData eventData)
    {
        throw new NotImplementedException(ObfuscatedStrings.GetString(1517150021));
    }

    [SpecialName]
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.NotUsed;
    }
}
