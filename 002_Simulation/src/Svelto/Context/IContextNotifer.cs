/*
 * Lets listeners register for framework initialization and destruction, and lets the owner trigger
 * each of the two notifications.
 */
namespace Svelto.Context
{
	public interface IContextNotifer
	{
		void NotifyFrameworkInitialized();

		void NotifyFrameworkDeinitialized();

		void AddFrameworkInitializationListener(IWaitForFrameworkInitialization listener);

		void AddFrameworkDestructionListener(IWaitForFrameworkDestruction listener);
	}
}
