using Svelto.Observer.IntraNamespace;

internal sealed class IActionRegistry : Observer<MachineStunnedData>
{
	public IActionRegistry(StunnedMachineObservable observable) : base(observable)
	{
	}
}
