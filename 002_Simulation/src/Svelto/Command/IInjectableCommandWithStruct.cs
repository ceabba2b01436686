/*
 * Struct data is passed by ref, so Inject receives the caller's variable rather than a copy.
 */
namespace Svelto.Command
{
	public interface IInjectableCommandWithStruct<T> : ICommand where T : struct
	{
		ICommand Inject(ref T data);
	}
}
