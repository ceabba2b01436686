internal interface IReadOnlyBus
{
    bool IsActive();

    void __n0fd420852c5ebe28d3922bc0(PhotonEventRouterBase router);

    void Service();
}
