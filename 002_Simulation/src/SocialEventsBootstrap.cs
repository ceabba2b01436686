/// <summary>
/// On completion, a cached squad roster that is a group is replaced by a new SquadRoster, and
/// handlers are notified with it before the base completion runs.
/// </summary>
internal sealed class SocialEventsBootstrap : EventDispatcherBase<SocialServiceLayer.Photon.SocialEventCode>
{
    public SocialEventsBootstrap(SocialEventListener port) : base(port, GlobalEventHub.Instance().GetBus())
    {
    }

    public override void RaiseCompleted()
    {
        if (SocialCache.squadRoster.IsGroup() == true)
        {
            SocialCache.squadRoster = new SquadRoster();
            Notify<SocialEventHandler, SquadRoster>(SocialCache.squadRoster);
        }

        base.RaiseCompleted();
    }
}
