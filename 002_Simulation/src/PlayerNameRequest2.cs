/*
 * Sends operation 14 with a user id as parameter 1. On the response, it drops that user from the
 * cached squad roster and publishes a copy of the result. Inject must supply the user id before
 * the request is built.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class PlayerNameRequest2 : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<string>, IPlayerNameRequest
{
	public PlayerNameRequest2() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517150135), 0)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetOperationCode()
	{
		return 14;
	}

	public void Inject(string userId)
	{
		this._userId = userId;
	}

	public override void OnOperationResponse(OperationResponse response)
	{
		if (SocialCache.squadRoster.IsGroup() && SocialCache.squadRoster.HasMember(this._userId))
		{
			// With more than two members, only this user is removed, so 3 members become 2; with
			// two or fewer, the whole roster is replaced by a new SquadRoster.
			if (SocialCache.squadRoster.MemberCount() > 2)
			{
				SocialCache.squadRoster.RemoveMember(this._userId);
			}
			else
			{
				SocialCache.squadRoster = new SquadRoster();
			}
			GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
		}
	}

	protected override OperationRequest BuildOperationRequest()
	{
		OperationRequest operationRequest = new OperationRequest();
		operationRequest.OperationCode = this.GetOperationCode();
		operationRequest.Parameters = new Dictionary<byte, object>();
		operationRequest.Parameters[1] = this._userId;
		return operationRequest;
	}

	private string _userId;
}
