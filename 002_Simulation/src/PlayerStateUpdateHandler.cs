/*
 * Handles chat PlayerStateUpdate events by reading the player name (key 3), state id (key 22) and
 * role (key 23). It then broadcasts them to listeners as a ResourceRef.
 */
using ChatServiceLayer;
using ChatServiceLayer.Photon;

internal sealed class PlayerStateUpdateHandler : EventHandlerBase<ResourceRef>, IPlayerStateListener
{
    public override ChatServiceLayer.Photon.ChatEventCode GetEventCode()
	{
		return ChatEventCode.PlayerStateUpdate;
	}

    override protected void OnEventReceived(ExitGames.Client.Photon.EventData eventData)
    {
        string playerName    = (string)eventData.Parameters[(byte)3];
        string playerStateID = (string)eventData.Parameters[(byte)22];
        // The role arrives as a boxed int and must be unboxed to int before the enum cast;
        // unboxing straight to PlayerRole would throw.
        PlayerRole playerRole = (PlayerRole)(int)eventData.Parameters[(byte)23];

        Broadcast(new ResourceRef(playerName, playerStateID, playerRole));
    }
}
