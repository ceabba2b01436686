using Svelto.Context;

internal sealed class OreVisibilitySetupInitializer : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
	}
}
