namespace ExitGames.Client.Photon
{
	internal static class ParameterCode
	{
		public const byte PlayerLoadout = 138;
	}
}
