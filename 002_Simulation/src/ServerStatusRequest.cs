/*
 * Asks the server for status data with a Photon operation carrying one string, and turns the
 * reply's fixed-key parameters into a ServerStatusData; Inject must run first to supply that
 * string.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class ServerStatusRequest : ServiceOperationBase<ServerStatusData>, IServiceRequest, IServiceRequest<ServerStatusDependency>, IAnswerOnComplete<ServerStatusData>, IServerStatusRequest
{
	private string _titleId;
	public ServerStatusRequest() : base(ObfuscatedStrings.GetString(1517149151), ObfuscatedStrings.GetString(1517149109), 0)
	{ }

	protected override byte GetOperationCode()
	{
		return 50;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		Dictionary<byte, object> optParams;

		optParams = new Dictionary<byte, object>()
		{
			{ 1, _titleId },
		};

		return new OperationRequest
		{
			OperationCode = GetOperationCode(),
			Parameters = optParams,
		};
	}

	public void Inject(ServerStatusDependency dependency)
	{
		// The dependency's UserName is what gets sent under key 1.
		_titleId = dependency.UserName;
	}

	protected override ServerStatusData ParseResponse(OperationResponse response)
	{
		// Each value is read by key and cast directly, so a missing key or a value of another type
		// throws instead of giving a default.
		int errorCode = (int)response.Parameters[49];
		int memberPermission = (int)response.Parameters[63];
		int banTime = (int)response.Parameters[47];
		bool easyBanned = (bool)response.Parameters[46];
		int profileMissingPart = (int)response.Parameters[54];
		int lastKickTime = (int)response.Parameters[55];
		string hatID = (string)response.Parameters[31];
		int lerpMemberStatus = (int)response.Parameters[57];

		return new ServerStatusData(banTime, easyBanned, errorCode, memberPermission, profileMissingPart, lastKickTime, hatID, lerpMemberStatus);
	}
}
