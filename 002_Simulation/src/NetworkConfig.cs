using ExitGames.Client.Photon;

internal sealed class NetworkConfig
{
	private readonly Hashtable _settings;

	public NetworkConfig(Hashtable settings)
	{
		_settings = settings;
	}
}
