using Svelto.Context;

internal sealed class PuzzleSetupInitializer : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
	}
}
