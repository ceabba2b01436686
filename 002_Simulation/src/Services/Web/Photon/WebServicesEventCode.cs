/*
 * Event codes carried as bytes: 0 to 3 implicitly, then Banned at 7 and BrawlChanged at 8.
 */
namespace Services.Web.Photon
{
	public enum WebServicesEventCode : byte
	{
		DuplicateLogin,
		DevMessage,
		NewSessionId,
		MaintenanceMode,
		Banned = 7,
		BrawlChanged
	}
}
