/*
 * Takes any number of data arguments as object, so value-type arguments are boxed.
 */
namespace Svelto.Command.Dispatcher
{
	public interface IMultiInjectableCommand : ICommand
	{
		ICommand Inject(params object[] data);
	}
}
