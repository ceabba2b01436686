using Svelto.IoC;

internal sealed class GameLauncher : NetworkEventBinder
{
	ni _connection;

	[Inject] internal CommandBuilder CommandBuilder { private get; set; }
	[Inject] internal IEventDispatcher EventDispatcher { private get; set; }
	[Inject] internal NetworkEventDispatcher NetworkEventDispatcher { private get; set; }

	public GameLauncher(InstallerBase installer, SessionData sessionData)
	{
	}

	public void Launch()
	{
		ConnectionDispatcher connectionDispatcher = new CommandDispatcher();
		_connection = new byb(connectionDispatcher, NetworkEventDispatcher);
		Initialise(CommandBuilder, connectionDispatcher, EventDispatcher);
		_connection.Connect(string.Empty, 0, null);
	}
}
