internal sealed class StartupInstaller : LobbyLoadingBootstrapper
{
	public override void Install()
	{
		this.asti.Build(ObfuscatedStrings.GetString(1517137825));
	}
}
