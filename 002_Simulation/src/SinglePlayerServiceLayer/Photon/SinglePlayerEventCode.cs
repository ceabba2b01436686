/*
 * Event bytes. Values 0 to 2 match WebServicesEventCode, but 3 here is SpawnRobot, not
 * MaintenanceMode.
 */
namespace SinglePlayerServiceLayer.Photon
{
	public enum SinglePlayerEventCode : byte
	{
		DuplicateLogin,
		DevMessage,
		NewSessionId,
		SpawnRobot,
		SpawnRobotError,
		UpdateExperience,
		NoRobotFoundError
	}
}
