using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class dtz : ServiceOperationBase<IList<Friend>>, IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>, ICancelFriendInviteRequest
{
    private string _friendName;

    public dtz() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517148282), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.CancelFriendInvite;
    }

    public void Inject(string friendName)
    {
        _friendName = friendName;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object> { { (byte)SocialParameterCode.UserName, _friendName } }
        };
    }

    protected override IList<Friend> ParseResponse(OperationResponse response)
    {
        Friend friend = SocialCache.friends.Find(new Predicate<Friend>(IsTargetFriend));
        if (friend != null)
        {
            SocialCache.friends.Remove(friend);
        }
        return SocialCache.friends.AsReadOnly();
    }

    private bool IsTargetFriend(Friend friend)
    {
        return friend.Name == _friendName;
    }
}
