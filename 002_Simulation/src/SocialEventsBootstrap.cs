internal sealed class SocialEventsBootstrap : EventDispatcherBase<SocialServiceLayer.Photon.SocialEventCode>
{
    public SocialEventsBootstrap(SocialEventListener port) : base(port, GlobalEventHub.Instance().GetBus())
    {
    }

    public override void RaiseCompleted()
    {
        if (SocialCache.alwr.IsGroup() == true)
        {
            SocialCache.alwr = new SquadRoster();
            Notify<SocialEventHandler, SquadRoster>(SocialCache.alwr);
        }

        base.RaiseCompleted();
    }
}
