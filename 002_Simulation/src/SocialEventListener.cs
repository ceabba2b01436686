/*
 * Routes social Photon events and registers itself as a broadcast listener on the global event bus
 * when constructed.
 */
using SocialServiceLayer.Photon;

internal sealed class SocialEventListener : PhotonEventRouter<SocialEventCode>
{
	public SocialEventListener(IBindingsProvider bindings) : base(bindings)
	{
		GlobalEventHub.Instance().GetBus().RegisterEventBroadcastListener(this);
	}
}
