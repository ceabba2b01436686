internal sealed class SinglePlayerPhotonEventRouter : PhotonEventRouter<SinglePlayerServiceLayer.Photon.SinglePlayerEventCode>
{
    public SinglePlayerPhotonEventRouter(cul peer) : base(peer)
    {
        GameServices.GetInstance().GetRoot().__n0fd420852c5ebe28d3922bc0(this);
    }
}
