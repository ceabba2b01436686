internal sealed class SignalObserver : Svelto.Observer.Observer
{
	public SignalObserver(SignalObservable observable) : base(observable)
	{
	}
}
