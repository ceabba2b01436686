using ChatServiceLayer.Photon;

internal sealed class ChatEventRouter : PhotonEventRouter<ChatEventCode>
{
	public ChatEventRouter(BindingModuleBase2 bindings) : base(bindings)
	{
		CacheHub.Instance().GetCache().__n0fd420852c5ebe28d3922bc0(this);
	}
}
