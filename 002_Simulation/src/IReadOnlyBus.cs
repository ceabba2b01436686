internal interface IReadOnlyBus
{
    bool IsActive();

    void RegisterEventBroadcastListener(PhotonEventRouterBase router);

    void Service();
}
