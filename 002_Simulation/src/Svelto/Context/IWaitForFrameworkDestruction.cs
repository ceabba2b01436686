/*
 * Single callback for an object that is told when the framework is destroyed.
 */
namespace Svelto.Context
{
	public interface IWaitForFrameworkDestruction
	{
		void OnFrameworkDestroyed();
	}
}
