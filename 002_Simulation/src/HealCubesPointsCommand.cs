using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class HealCubesPointsCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private IdentifierMessage pointsMessage;

	[Inject]
	public TargetingService OwnershipService { private get; set; }

	[Inject]
	public CommandBuilder CommandFactory { private get; set; }

	public ICommand Inject(object a)
	{
		pointsMessage = a as IdentifierMessage;
		return this;
	}

	public void Execute()
	{
		int playerId = OwnershipService.GetLocalPlayerId();
		ClockAwardData message = new ClockAwardData(playerId, playerId, pointsMessage.GetId(), CategoryKind.Healing);
		CommandFactory.Build<AwardClockCyclesCommand>().Inject(ref message).Execute();
	}
}
