/*
 * Inject returns an ICommand, so a caller can chain Inject(data).Execute().
 */
namespace Svelto.Command
{
	public interface IInjectableCommand<T> : ICommand
	{
		ICommand Inject(T data);
	}
}
