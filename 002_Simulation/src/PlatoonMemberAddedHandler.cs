/*
 * Handles a platoon-member-added event: it reads the LobbyPlayer parameter and adds it to the
 * cached squad roster. It then notifies registered listeners and publishes the result of Clone on
 * the roster as a LoadoutChangedEvent.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

internal sealed class PlatoonMemberAddedHandler : SocialEventBase, IClanEventHandler, IEventListener, ISocialEvent
{
    public override SocialEventCode GetEventCode()
    {
        return SocialEventCode.PlatoonMemberAdded;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        Dictionary<byte, object> parameters = eventData.Parameters;

        LobbyPlayer platoonMember = ParameterDictionaryExtensions.GetParameter<LobbyPlayer>(parameters, SocialParameterCode.PlatoonMember);
        
        SocialCache.squadRoster.AddMember(platoonMember);
        
        // Listeners run only after the cached roster already contains the new member.
        this.InvokeAll();
        
        GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
    }
}
