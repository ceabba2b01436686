internal sealed class GameLauncher
{
	readonly InstallerBase _installer;
	ServiceWiring _serviceWiring;

	public GameLauncher(InstallerBase installer, SessionData sessionData)
	{
		_installer = installer;
	}

	public void Launch()
	{
		_serviceWiring = new ServiceWiring(_installer.GetContainer());
		_serviceWiring.OnStartRequested();
	}
}
