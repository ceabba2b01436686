/*
 * Turns a PermissionResult into a clock-cycle award. Execute builds a ClockAwardData from the
 * permission value, the local player id, the constant 1u and the SetConnectionFlowForPlayer
 * category. It then runs an AwardClockCyclesCommand with that data.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class LaunchCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private PermissionResult permissionResult;

	private TargetingService ownershipService;

	private CommandBuilder commandFactory;

	[Inject]
	public TargetingService OwnershipService
	{
		private get
		{
			return ownershipService;
		}
		set
		{
			ownershipService = value;
		}
	}

	[Inject]
	public CommandBuilder CommandFactory
	{
		private get
		{
			return commandFactory;
		}
		set
		{
			commandFactory = value;
		}
	}

	public ICommand Inject(object a)
	{
		// Any input that is not a PermissionResult leaves the field null, and Execute then throws.
		permissionResult = a as PermissionResult;
		return this;
	}

	public void Execute()
	{
		ClockAwardData message = new ClockAwardData(permissionResult.Permission(), OwnershipService.GetLocalPlayerId(), 1u, CategoryKind.SetConnectionFlowForPlayer);
		CommandFactory.Build<AwardClockCyclesCommand>().Inject(ref message).Execute();
	}
}
