using Svelto.Observer.IntraNamespace;

internal sealed class ActionRegistry : Observer<MachineStunnedData>
{
	public ActionRegistry(MachineStunnedObservable observable) : base(observable)
	{
	}
}
