using Svelto.Observer.IntraNamespace;

internal sealed class GameEventObserver : Observer<GameEventData>
{
    public GameEventObserver(GameEventObservable2 observable)
    : base(observable)
    {
    }
}
