/*
 * A service request sent as operation code 3 with the username under parameter key 1. When the
 * answer arrives, it drops that user from the cached friend list. It then publishes a
 * FriendInviteDeclinedEvent with the local username and the updated list, and returns a read-only
 * view of that list.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

sealed class FriendsListRequest : 
    ServiceOperationBase<IList<Friend>>, 
    IServiceRequest,
    IAnswerOnComplete<IList<Friend>>,
    IServiceRequest<string>,
    FriendLookupRequest
{
    private string username;

    public FriendsListRequest() : base(ObfuscatedStrings.GetString(1517074033), 
        ObfuscatedStrings.GetString(1517150570), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 3;
    }

    /// <summary>
    /// Injects this instance.
    /// </summary>
    public void Inject(string username)
    {
        // Must be set before the request is built, because both the request and the response
        // handling read this name.
        this.username = username;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var operationRequest = new OperationRequest();
        operationRequest.OperationCode = GetOperationCode();
        var parameters = new Dictionary<byte, object>();
        parameters[(byte)1] = username;
        operationRequest.Parameters = parameters;
        return operationRequest;
    }

    protected override IList<Friend> ParseResponse(OperationResponse response)
    {
        // Only the first friend with exactly this name is removed. The response content itself is
        // not read.
        Friend target = SocialCache.friends.Find(f => f.Name == username);
        if (target != null)
        {
            SocialCache.friends.Remove(target);
        }
        else { Utility.Console.LogError(ObfuscatedStrings.GetString(1517150541), true); }

        GlobalEventHub.Instance().Publish<UserUpdateCommand, FriendInviteDeclinedEvent>(new FriendInviteDeclinedEvent(Authentication.User.Instance().Username, SocialCache.friends.AsReadOnly()));

        return SocialCache.friends.AsReadOnly();
    }
}
