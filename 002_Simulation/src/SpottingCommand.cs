using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class SpottingCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private PermissionResult permissionResult;

	[Inject]
	public TargetingService OwnershipService { private get; set; }

	[Inject]
	public CommandBuilder CommandFactory { private get; set; }

	public ICommand Inject(object a)
	{
		permissionResult = a as PermissionResult;
		return this;
	}

	public void Execute()
	{
		ClockAwardData message = new ClockAwardData(permissionResult.Permission(), OwnershipService.GetLocalPlayerId(), 1u, CategoryKind.SetConnectionFlowForPlayer);
		CommandFactory.Build<AwardClockCyclesCommand>().Inject(ref message).Execute();
	}
}
