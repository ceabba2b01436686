/*
 * Handles avatar update events at priority 14. It reads the user name, the custom-avatar flag and
 * the avatar id, and stores them on that squad member. It then broadcasts the name and avatar
 * info, and publishes a clone of the roster through the global hub.
 */
using System.Collections.Generic;

using ExitGames.Client.Photon;

using SocialServiceLayer.Photon;

sealed class UserAvatarUpdatedHandler : WeakActionBroadcaster<TaggedEntry>, IEventListener, IEventHandler3<TaggedEntry>, IPhotonEventReceiver
{
    public override int GetPriority()
    {
        return 14;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        Dictionary<byte, object> parameters = eventData.Parameters;
        string userName = ParameterDictionaryExtensions.GetParameter<string>(parameters, SocialParameterCode.UserName);
        bool useCustomAvatar = ParameterDictionaryExtensions.GetParameter<bool>(parameters, SocialParameterCode.UseCustomAvatar);
        int avatarId = ParameterDictionaryExtensions.GetParameter<int>(parameters, SocialParameterCode.AvatarId);

        // Users who are not squad members are ignored: the event changes nothing, and neither the
        // broadcast nor the roster publish happens.
        if (!SocialCache.squadRoster.HasMember(userName))
        {
            return;
        }

        LobbyPlayer member = SocialCache.squadRoster.GetMember(userName);
        FeatureToggle avatarInfo = new FeatureToggle(useCustomAvatar, avatarId);
        member.AvatarInfo = avatarInfo;

        // Both notifications go out only after the member's AvatarInfo has been replaced, so
        // listeners read the new value.
        Broadcast(new TaggedEntry(userName, avatarInfo));
        GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
    }
}
