/// <summary>
/// Svelto observer of a SignalObservable that adds nothing to its base class.
/// </summary>
internal sealed class GameEndObserver: Svelto.Observer.Observer
{
	public GameEndObserver(SignalObservable observable): base(observable)
	{
	}
}
