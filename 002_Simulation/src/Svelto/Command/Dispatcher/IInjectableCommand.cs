namespace Svelto.Command.Dispatcher
{
	public interface IInjectableCommand : IInjectableCommand<object>
	{
	}
}
