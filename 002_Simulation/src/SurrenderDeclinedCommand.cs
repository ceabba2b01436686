using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class SurrenderDeclinedCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private IntFloatPacket data;

	[Inject]
	internal GameTimerService VoteService { private get; set; }

	public ICommand Inject(object value)
	{
		data = value as IntFloatPacket;
		return this;
	}

	public void Execute()
	{
		VoteService.Decline();
	}
}
