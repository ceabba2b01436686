using System;

internal sealed class PlayerDataResult
{
	public readonly string roomId;
	public readonly int roomVersion;
	public readonly string mapName;
	public readonly GameModeType gameMode;
	public readonly DateTime lastSync;
	public readonly NetworkConfig networkConfig;

	public PlayerDataResult(string roomId, int roomVersion, string mapName, GameModeType gameMode, DateTime lastSync, NetworkConfig networkConfig)
	{
		this.roomId = roomId;
		this.roomVersion = roomVersion;
		this.mapName = mapName;
		this.gameMode = gameMode;
		this.lastSync = lastSync;
		this.networkConfig = networkConfig;
	}
}
