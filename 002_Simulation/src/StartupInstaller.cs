/// <summary>
/// Builds a single game object through GameObjectFactory as the install step of lobby loading.
/// </summary>
internal sealed class StartupInstaller : LobbyLoadingBootstrapper
{
	public override void Install()
	{
		this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517137825));
	}
}
