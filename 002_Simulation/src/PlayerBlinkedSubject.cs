using Simulation;

internal sealed class PlayerBlinkedSubject : Svelto.Observer.IntraNamespace.Observer<NetworkPlayerBlinkedData>
{
    public PlayerBlinkedSubject(PlayerBlinkedObservable observable) : base(observable)
    {
    }
}
