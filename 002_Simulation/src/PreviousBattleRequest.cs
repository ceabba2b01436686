/*
 * Request with operation code 53 that sends the injected user token and parses the answer into
 * GetNewPreviousBattleRequestData. Inject must run before the request is built, because
 * BuildOperationRequest reads the stored token. The answer is read from fixed parameter keys, each
 * cast straight to int or float.
 */
using System.Collections.Generic;

using Svelto.ServiceLayer;
using SocialServiceLayer.Photon;

using photon = ExitGames.Client.Photon;

internal sealed class PreviousBattleRequest : ServiceOperationBase<GetNewPreviousBattleRequestData>, IServiceRequest<string>, IAnswerOnComplete<GetNewPreviousBattleRequestData>, IGetNewPreviousBattleRequest
{
	public PreviousBattleRequest() : base(ObfuscatedStrings.GetString(1517148850), ObfuscatedStrings.GetString(1517148792), 0)
	{}

	protected override byte GetOperationCode() 
	{
		return 53;
	}

	public void Inject(string userToken)
	{
		_userToken = userToken;
	}

	protected override GetNewPreviousBattleRequestData ParseResponse(photon.OperationResponse value)
	{
		// Each key read here must be present and boxed as exactly the cast type; a missing key
		// throws KeyNotFoundException and a differently typed value throws InvalidCastException.
		int UserId = (int)value.Parameters[56];
		int ConfigId = (int)value.Parameters[57];
		int ChasisId = (int)value.Parameters[58];
		int MineId = (int)value.Parameters[59];
		int PlasmaId = (int)value.Parameters[61];
		int Team = (int)value.Parameters[50];
		int bIsQuantumCloak = (int)value.Parameters[54];
		int bIsAPU = (int)value.Parameters[55];
		float waitTime = (float)value.Parameters[64];

		// The constructor takes ConfigId before UserId, the reverse of the read order above.
		return new GetNewPreviousBattleRequestData(ConfigId, UserId, ChasisId, MineId, PlasmaId, Team, 
			bIsQuantumCloak, bIsAPU, waitTime);
	}

	protected override photon.OperationRequest BuildOperationRequest()
	{
		// The token is sent under the USER_TOKEN_KEY enum value cast to a byte.
		var eventContent = new Dictionary<byte, object> { { (byte)LoginPlayer.LoginPlayerOperations.USER_TOKEN_KEY, _userToken } };

		var request = new photon.OperationRequest
		{
			OperationCode = GetOperationCode(),
			Parameters = eventContent
		};

		return request;
	}

	string _userToken;
}
