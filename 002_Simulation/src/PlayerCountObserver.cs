/// <summary>
/// Observer of int values from an IntObservable3 that adds nothing to its base class.
/// </summary>
internal sealed class PlayerCountObserver: global::Svelto.Observer.IntraNamespace.Observer<int>
{
	public PlayerCountObserver(IntObservable3 observable) : base(observable)
	{
	}
}
