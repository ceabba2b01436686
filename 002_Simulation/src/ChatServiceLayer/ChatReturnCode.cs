/*
 * Status codes for chat operations, stored as a 16-bit short with values running from None at 0 to
 * ChannelExpired at 17.
 */
namespace ChatServiceLayer
{
	public enum ChatReturnCode : short
	{
		None,
		UnexpectedError,
		Flood,
		Muted,
		NotOnline,
		DoesNotExist,
		NoConnection,
		ModeratorsOnly,
		AdminsOnly,
		SanctionAlreadyExists,
		AlreadyWarned,
		NoSanctionExists,
		MaintenanceMode,
		ChannelExists,
		IncorrectPassword,
		ChannelNotExists,
		PasswordRequired,
		ChannelExpired
	}
}
