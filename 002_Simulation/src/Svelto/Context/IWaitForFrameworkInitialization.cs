/*
 * Single callback for an object that is told when the framework is initialized.
 */
namespace Svelto.Context
{
	public interface IWaitForFrameworkInitialization
	{
		void OnFrameworkInitialized();
	}
}
