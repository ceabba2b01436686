using ChatServiceLayer.Photon;
using ExitGames.Client.Photon;

sealed class PlayerLeftEventHandler : EventHandlerBase<NamePair>, IEventSubscriber
{
    public PlayerLeftEventHandler() : base()
    {}

    public override ChatEventCode GetEventCode()
    {
        return ChatEventCode.PlayerLeftRoom;
    }

    protected override void OnEventReceived(EventData eventData)
    {
        var channelName = (string)eventData.Parameters[(byte)3];
        var userName = (string)eventData.Parameters[(byte)22];

        Broadcast(new NamePair(channelName, userName));
    }
}
