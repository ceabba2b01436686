using Svelto.Command;
using Svelto.IoC;

internal sealed class CommandFactory : CommandBuilder
{
	[Inject]
	internal IContainer Container { private get; set; }

	public TCommand Build<TCommand>() where TCommand : ICommand, new()
	{
		TCommand command = new TCommand();
		Container.Inject(command);
		return command;
	}
}
