namespace LobbyServiceLayer.Photon
{
	internal enum LobbyOperationCode : byte
	{
		RequestPlayerData
	}
}
