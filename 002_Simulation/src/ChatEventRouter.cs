using ChatServiceLayer.Photon;

internal sealed class ChatEventRouter : PhotonEventRouter<ChatEventCode>
{
	public ChatEventRouter(BindingModuleBase2 bindings) : base(bindings)
	{
		CacheHub.Instance().GetCache().RegisterEventBroadcastListener(this);
	}
}
