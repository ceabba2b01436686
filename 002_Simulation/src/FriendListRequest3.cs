/*
 * Accepts a friend invite for one name as Photon operation 1, then updates the cached friend with
 * that name using the reply.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class FriendListRequest3 : ServiceOperationBase<IList<Friend>>, IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>, IAcceptFriendInviteRequest
{
	public FriendListRequest3() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517147946), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 1;
	}

	public void Inject(string name)
	{
		this._name = name;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode(),
			Parameters = new Dictionary<byte, object>
			{
				{
					(byte)1,
					this._name
				}
			}
		};
	}

	/// <summary>
	/// Reads the online flag from parameter 2, marks the first cached friend with a matching name
	/// as accepted with that flag, and returns the whole cache read-only. If no friend matches, the
	/// cache is returned unchanged.
	/// </summary>
	protected override IList<Friend> ParseResponse(OperationResponse photonAnswer)
	{
		bool isOnline = (bool)photonAnswer.Parameters[2];
		Friend friend = SocialCache.friends.Find((Friend g) => g.Name == this._name);
		if (friend != null)
		{
			friend.IsOnline = isOnline;
			friend.InviteStatus = FriendInviteStatus.Accepted;
		}
		return SocialCache.friends.AsReadOnly();
	}

	private string _name;
}
