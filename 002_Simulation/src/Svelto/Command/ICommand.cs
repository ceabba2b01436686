/*
 * Minimal command contract: one parameterless Execute call.
 */
namespace Svelto.Command
{
	public interface ICommand
	{
		void Execute();
	}
}
