using Svelto.Context;

internal abstract class ToolTipController : IWaitForFrameworkInitialization
{
	public abstract void OnFrameworkInitialized();
}
