/*
 * Sends a Photon operation with no parameters and reads one integer from the response as a level.
 * It returns that level in a PointsAndLevel with an empty string and zero for the other fields.
 */
using Services.Web.Photon;
using Services.Web.Photon.Responses;
using Svelto.ServiceLayer;

internal sealed class PlayerCountRequest : ConnectionRequestBase<PointsAndLevel>, IServiceRequest, IAnswerOnComplete<PointsAndLevel>, IRequestLoadPlayerPointsAndLevelTrait
{
	public PlayerCountRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517125939), 0)
	{
	}
	protected override byte GetOperationCode()
	{
		return 103;
	}
	protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		return new ExitGames.Client.Photon.OperationRequest
		{
			OperationCode = this.GetOperationCode()
		};
	}
	protected override PointsAndLevel ParseResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		// A missing key or a value that is not an int makes this throw.
		int level = (int)response.Parameters[112];
		return new PointsAndLevel(level, string.Empty, 0);
	}
}
