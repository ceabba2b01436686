/// <summary>
/// Photon event router for single-player event codes, registering itself for event broadcasts when
/// constructed.
/// </summary>
internal sealed class SinglePlayerPhotonEventRouter : PhotonEventRouter<SinglePlayerServiceLayer.Photon.SinglePlayerEventCode>
{
    public SinglePlayerPhotonEventRouter(cul peer) : base(peer)
    {
        GameServices.GetInstance().GetRoot().RegisterEventBroadcastListener(this);
    }
}
