using ExitGames.Client.Photon;

using Svelto.ServiceLayer;

sealed class SessionRefreshRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, ISessionRefreshRequest
{
    private string _ownerName;

    public SessionRefreshRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517150045), 0)
    {
        _ownerName = SocialCache.Squad.OwnerName();
    }

    protected override byte GetOperationCode()
    {
        return 13;
    }

    protected override void ReadResponse(OperationResponse response)
    {
        if (SocialCache.Squad.IsGroup() && SocialCache.Squad.OwnerName() == _ownerName)
        {
            SocialCache.Squad = new SquadRoster();
            GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.Squad.Clone());
        }
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode() };
    }
}
