/*
 * Error codes carried as shorts. Implicit members count up from 8, so Banned is 11 and
 * PromotionDoesntExist is 14, and from 125, so RobotShopMaintenanceMode is 126.
 */
namespace Services.Web.Photon
{
	public enum WebServicesErrorCode : short
	{
		None,
		DatabaseError = 8,
		UnexpectedError,
		WrongNumberOfAuthParams,
		Banned,
		EACValidationFailed,
		NotSteamUser,
		PromotionDoesntExist,
		MaintenanceModeError = 125,
		RobotShopMaintenanceMode
	}
}
