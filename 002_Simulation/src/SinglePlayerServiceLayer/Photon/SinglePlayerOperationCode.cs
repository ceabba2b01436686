/*
 * Single-player operation bytes, starting explicitly at 14 and running to 17.
 */
namespace SinglePlayerServiceLayer.Photon
{
	public enum SinglePlayerOperationCode : byte
	{
		LoadTdmAiRobots = 14,
		SaveTdmGameAwards,
		SavePlayerLeftGameAwards,
		SaveSeasonXPAwards
	}
}
