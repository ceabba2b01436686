/*
 * Friends refresh request with operation code 44 that builds a bare OperationRequest.
 */
using System.Collections.Generic;

using photon = ExitGames.Client.Photon;

internal sealed class FriendsRefreshRequest : SocialRequestBase, IGetFriendRequest
{
	public FriendsRefreshRequest() : base(ObfuscatedStrings.GetString(1517148353), ObfuscatedStrings.GetString(1517148318), 0)
	{}

	protected override byte GetOperationCode() { return 44; }

    protected override photon.OperationRequest BuildOperationRequest()
	{
        return new photon.OperationRequest(); 
	}

	protected override void _OnAnswerError(photon.OperationResponse operationResponse)
	{
		// On an error answer the social result cache is replaced with an empty dictionary before
		// the base error handling runs, so that handling already sees the emptied cache.
		SocialCache.resultCache = new Dictionary<string, ResultEntry>();

		base._OnAnswerError(operationResponse);
	}
}
