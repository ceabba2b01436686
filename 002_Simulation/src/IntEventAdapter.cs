using Svelto.Observer.IntraNamespace;

internal sealed class IntEventAdapter : Observer<int>
{
	public IntEventAdapter(IntEventObservable observable) : base(observable)
	{
	}
}
