/*
 * Context lifecycle callbacks. Only the creation callback receives the UnityContext.
 */
namespace Svelto.Context
{
	public interface ICompositionRoot
	{
		void OnContextCreated(UnityContext contextHolder);

		void OnContextInitialized();

		void OnContextDestroyed();
	}
}
