/*
 * Social server request with operation code 11 and no request parameters, whose response rebuilds
 * the cached squad roster. HandleResponse reads the platoon id, leader and member list, clears the
 * cached named position, replaces the roster with one filled from those members, and publishes a
 * copy through the global event hub.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class PlatoonInfoOperation : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IPlatoonInfoRequest
{
    public PlatoonInfoOperation() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517147917), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 11;
    }

    protected override void HandleResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        string platoonId = ParameterDictionaryExtensions.GetParameter<string>(parameters, SocialParameterCode.PlatoonId);
        string leader = ParameterDictionaryExtensions.GetParameter<string>(parameters, SocialParameterCode.PlatoonLeader);
        LobbyPlayer[] members = ParameterDictionaryExtensions.GetParameter<LobbyPlayer[]>(parameters, SocialParameterCode.UserList);
        SocialCache.namedPosition = null;
        SocialCache.squadRoster = new SquadRoster(platoonId, leader);
        for (int i = 0; i < members.Length; i++)
        {
            SocialCache.squadRoster.AddMember(members[i]);
        }
        // Subscribers receive the result of Clone rather than the cached roster instance itself.
        GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster)SocialCache.squadRoster.Clone());
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest operationRequest = new OperationRequest();
        return operationRequest;
    }
}
