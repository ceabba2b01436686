using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

/// <summary>
/// Invites a new friend to join the local player's friends list
/// </summary>
internal sealed class AddFriendRequest : ServiceOperationBase<IList<Friend>>, IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>, IFriendRequest2
{
    private const byte NameParameter = 1;
    private const byte ClanNameParameter = 31;
    private const byte DisplayStateParameter = 9;

    private string _inviteName;

    public AddFriendRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517149424), 0) {}

    public void Inject(string inviteName)
    {
        _inviteName = inviteName;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest request = new OperationRequest();

        request.OperationCode = GetOperationCode();
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters[NameParameter] = _inviteName;
        request.Parameters = parameters;

        return request;
    }

    protected override IList<Friend> ParseResponse(OperationResponse response)
    {
        string invitedFriendName = (string)response.Parameters[NameParameter];

        if (SocialCache.friends != null)
        {
            int currentFriendIndex = -1;

            // if the friend is already in the friend list, update the invite status
            for (int i = 0; i < SocialCache.friends.Count; i++)
            {
                if (SocialCache.friends[i].Name == invitedFriendName)
                {
                    Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517149403));
                    SocialCache.friends[i].InviteStatus = FriendInviteStatus.InviteSent;
                    currentFriendIndex = i;
                    break;
                }
            }
            // if the friend has not been invited before, add the friend to the friends list
            if (currentFriendIndex == -1)
            {
                SocialCache.friends.Add(new Friend(invitedFriendName, FriendInviteStatus.InviteSent));
                currentFriendIndex = SocialCache.friends.Count - 1;
            }
            // if the friend has a clan name, update this friends clan name, otherwise a clan will not be displayed for this friend
            if (response.Parameters.ContainsKey(ClanNameParameter))
            {
                SocialCache.friends[currentFriendIndex].ClanName = (string)response.Parameters[ClanNameParameter];
            }

            Hashtable displayStateHashtable = (Hashtable)response.Parameters[DisplayStateParameter];
            SocialCache.friends[currentFriendIndex].SetExtraData(new FeatureToggle((bool)displayStateHashtable[ObfuscatedStrings.GetString(1517074101)], (int)displayStateHashtable[ObfuscatedStrings.GetString(1517074050)]));
            return SocialCache.friends.AsReadOnly();
        }
        else
        {
            Utility.Console.LogWarning(ObfuscatedStrings.GetString(1517149335));
            new GetFriendsRequest().SetAnswer(new ServiceAnswer<FriendListHolder>(holder => GetAnswer().succeed(holder.Friends), GetAnswer().failed)).Execute();
            return null;
        }
    }

    protected override byte GetOperationCode() { return 0; }
}
