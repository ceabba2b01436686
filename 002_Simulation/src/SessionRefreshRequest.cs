/*
 * Social-service request with operation code 13 and no parameters. It records the squad owner's
 * name when it is constructed. When the response arrives, the cached roster is reset and published
 * only if it is still a group with that same owner.
 */
using ExitGames.Client.Photon;

using Svelto.ServiceLayer;

sealed class SessionRefreshRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, ISessionRefreshRequest
{
    private string _ownerName;

    public SessionRefreshRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517150045), 0)
    {
        _ownerName = SocialCache.squadRoster.OwnerName();
    }

    protected override byte GetOperationCode()
    {
        return 13;
    }

    protected override void ReadResponse(OperationResponse response)
    {
        // A roster that changed owner or stopped being a group after this request was built is
        // left untouched.
        if (SocialCache.squadRoster.IsGroup() && SocialCache.squadRoster.OwnerName() == _ownerName)
        {
            SocialCache.squadRoster = new SquadRoster();
            // Publishes a clone of the new empty roster instead of the cached object.
            GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
        }
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode() };
    }
}
