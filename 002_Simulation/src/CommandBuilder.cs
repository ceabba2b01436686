using Svelto.Command;

internal interface CommandBuilder
{
	TCommand Build<TCommand>() where TCommand : ICommand, new();
}
