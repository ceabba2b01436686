using Svelto.Observer.IntraNamespace;

internal sealed class ValueEventAdapter : Observer<float>
{
	public ValueEventAdapter(ValueObservable observable) : base(observable)
	{
	}
}
