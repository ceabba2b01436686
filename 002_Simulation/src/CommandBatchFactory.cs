using Svelto.Command;

internal interface CommandBatchFactory
{
	T Build<T>() where T : class, ICommand, new();
}
