using SocialServiceLayer.Photon;

internal sealed class SocialEventListener : PhotonEventRouter<SocialEventCode>
{
	public SocialEventListener(IBindingsProvider bindings) : base(bindings)
	{
		GlobalEventHub.Instance().GetBus().__n0fd420852c5ebe28d3922bc0(this);
	}
}
