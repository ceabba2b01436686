/*
 * Outcomes of a brawl robot check. CanPlayBrawl is 0, so it is the default-initialized value.
 */
namespace Services.Web.Photon
{
	public enum ValidateRobotForBrawlResult
	{
		CanPlayBrawl,
		BrawlModeLocked,
		CPUTooHigh,
		CPUTooLow,
		CubeIDNotAllowed,
		CubeTypeNotAllowed,
		PhotonServerErrorOccured
	}
}
