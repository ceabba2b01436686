/*
 * Social-service request with operation code 10 that sends the injected name and records the reply
 * in the cached squad roster. BuildOperationRequest puts the name under parameter key 1.
 * ReadResponse adds the returned member to SocialCache.squadRoster and publishes a copy of the
 * roster.
 */
using System.Collections.Generic;
using SocialServiceLayer.Photon;

internal sealed class PlatoonJoinRequest : SocialRequestBase, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest<string>, crd
{
    #region Private Members

    private string mPlatoonMemberName;

    #endregion Private Members

    #region Public Methods / Properties
    public PlatoonJoinRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517149195), 0)
    {
    }

    protected override byte GetOperationCode() { return 10; }
    public void Inject(string value)
    {
        mPlatoonMemberName = value;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        ExitGames.Client.Photon.OperationRequest request = new ExitGames.Client.Photon.OperationRequest();

        request.OperationCode = GetOperationCode();
        request.Parameters = new Dictionary<byte, object>();

        request.Parameters[(byte)1] = mPlatoonMemberName;

        return request;
    }

    protected override void ReadResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        Dictionary<byte, object> dict = response.Parameters;

        string platoonId = dict.GetParameter<string>(SocialParameterCode.PlatoonId);
        LobbyPlayer member = dict.GetParameter<LobbyPlayer>(SocialParameterCode.PlatoonMember);

        // Without a roster, or with one that is not a group, a new roster is started under the
        // returned platoon id, with the local user added as Ready before the returned member.
        if (SocialCache.squadRoster == null || !SocialCache.squadRoster.IsGroup())
        {
            string username = Authentication.User.Instance().Username;
            SocialCache.squadRoster = new SquadRoster(platoonId, username);
            SocialCache.squadRoster.AddMember(new LobbyPlayer(username, LobbyPlayer.PlayerReadyState.Ready, new FeatureToggle(false, 0), 0L));
        }

        SocialCache.squadRoster.AddMember(member);

        // Listeners receive the result of Clone, not the cached roster object itself.
        GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
    }

    #endregion Public Methods / Properties
}
