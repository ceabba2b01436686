/*
 * Converts a chat PlayerJoinedRoom Photon event into a ResourceEntry and broadcasts it through the
 * base handler.
 */
using ChatServiceLayer.Photon;
using Mothership;
using ExitGames.Client.Photon;

sealed class PlayerJoinedEventHandler : EventHandlerBase<ResourceEntry>, IEventListener, IEventHandler3<ResourceEntry>, cwe, CapturingCurrencyEvents
{
    public PlayerJoinedEventHandler() : base()
    {}

    public override ChatEventCode GetEventCode()
    {
        return ChatEventCode.PlayerJoinedRoom;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        // Values are read by parameter keys 3 and 22 to 26 with direct casts, so each sent value's
        // type must match its cast or an InvalidCastException is thrown.
        var senderName = (string)eventData.Parameters[(byte)3];
        var senderID = (string)eventData.Parameters[(byte)22];
        var senderType = (PlayerRole) (int) eventData.Parameters[(byte)23];
        var externalImage = (bool) eventData.Parameters[(byte)24];
        // The external flag picks one image source: when true, key 25 is not read and the id is 0;
        // when false, key 26 is not read and the avatar is null.
        var internalImageId = externalImage? 0 : (int) eventData.Parameters[(byte)25];

        var avatar = externalImage ? (byte[]) eventData.Parameters[(byte)26] : null;

        // Avatar bytes are always labelled PNG, even when null.
        Broadcast(new ResourceEntry(senderName, senderID, senderType, new FeatureToggle(externalImage, internalImageId), new ImageData(avatar, ImageFormat.Png)));
    }
}
