/*
 * Single-player error shorts, with the same values as WebServicesErrorCode at 0 and 8 to 10.
 */
namespace SinglePlayerServiceLayer.Photon
{
	public enum SinglePlayerErrorCode : short
	{
		None,
		DatabaseError = 8,
		UnexpectedError,
		WrongNumberOfAuthParams
	}
}
