/*
 * Asks the server to remove a friend by name with operation code 2, then drops that friend from
 * the local cache and returns the cached list read-only. Inject must set the name first.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal sealed class RemoveFriendRequest
:   ServiceOperationBase<IList<Friend>>, IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>, IFriendRequest
{
    private string _friendName;

    public RemoveFriendRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517148282), 0)
    {
    }

    // Methods
    protected override byte GetOperationCode()
    {
        return 2;
    }

    public void Inject(string friendName)
    {
        this._friendName = friendName;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest request = new OperationRequest();
        request.OperationCode = this.GetOperationCode();
        Dictionary<byte, object> item = new Dictionary<byte, object>();
        // The friend name is the only parameter, sent under key 1.
        item[1] = (object) this._friendName;
        request.Parameters = item;
        return request;
    }

    protected override IList<Friend> ParseResponse(OperationResponse response)
    {
        // Find returns the first name match, so with duplicate names only one entry is removed.
        // With no match the cache is returned unchanged.
        Friend item = SocialCache.friends.Find(new Predicate<Friend>(this.IsTargetFriend));
        if (item != null)
        {
            SocialCache.friends.Remove(item);
        }
        return SocialCache.friends.AsReadOnly();
    }

    private bool IsTargetFriend(Friend friend)
    {
        return friend.Name == this._friendName;
    }
}
