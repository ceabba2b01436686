using Svelto.Observer.IntraNamespace;

internal sealed class IActionRegistry : Observer<NetworkStunnedMachineData>
{
	public IActionRegistry(StunnedMachineObservable observable) : base(observable)
	{
	}
}
