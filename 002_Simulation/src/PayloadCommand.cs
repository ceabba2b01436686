/*
 * Command that raises a target-moved event on the game hub with the injected PositionMessage's
 * position; Inject must run before Execute.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class PayloadCommand : ICommand, IInjectableCommand<PositionMessage>
{
	private PositionMessage _message;

	[Inject]
	public GameEventHub Service { private get; set; }

	public void Execute()
	{
		Service.RaiseTargetMoved(_message.position);
	}

	public ICommand Inject(PositionMessage message)
	{
		_message = message;
		return this;
	}
}
