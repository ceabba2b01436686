using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class PostFullHealCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private IntegerNetworkData healData;

	[Inject]
	internal TargetHealthTracker HealthTracker { private get; set; }

	public ICommand Inject(object data)
	{
		healData = data as IntegerNetworkData;
		return this;
	}

	public void Execute()
	{
		HealthTracker.RestoreFullHealth(TargetType.Player, healData.GetValue());
	}
}
