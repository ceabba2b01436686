/*
 * Connects a LobbyEventListener to the network session's shared event dispatcher.
 */
using LobbyServiceLayer.Photon;

internal sealed class LobbyEventDispatcher : EventDispatcherBase<LobbyEventCode>
{
	public LobbyEventDispatcher(LobbyEventListener listener) : base(listener, NetworkSession.GetInstance().GetEventDispatcher())
	{
	}
}
