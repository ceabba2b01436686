namespace LobbyServiceLayer.Photon
{
	internal enum LobbyParameterCode : byte
	{
		UserToken,
		PlayerDataResponse
	}
}
