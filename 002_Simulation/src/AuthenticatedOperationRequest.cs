/*
 * Builds the operation request that creates a match from an injected MatchSetup and reads back an
 * integer result. Inject must run before the request is built. It stores the setup that
 * BuildOperationRequest reads, and it also hands the setup's room to the shared NetworkSession.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class AuthenticatedOperationRequest : ServiceRequestBase2<int>, IServiceRequest<MatchSetup>, ICreateMatchRequest
{
    private MatchSetup _setup;

    public AuthenticatedOperationRequest()
        : base(ObfuscatedStrings.GetString(1517089068), ObfuscatedStrings.GetString(1517089048), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 0;
    }

    public void Inject(MatchSetup setup)
    {
        // The room is registered on the session singleton as soon as the setup is injected, not
        // when the request is sent.
        NetworkSession.GetInstance().SetRoom(setup.room);
        _setup = setup;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest request = new OperationRequest();
        request.OperationCode = GetOperationCode();

        // A null room is sent as an empty name instead of calling GroupName on null.
        string roomName = string.Empty;
        if (_setup.room != null)
        {
            roomName = _setup.room.GroupName();
        }

        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(1, _setup.mode);
        parameters.Add(24, _setup.timeLimit);
        parameters.Add(2, roomName);
        parameters.Add(3, _setup.playerCount);
        parameters.Add(4, _setup.maxPlayers);
        parameters.Add(14, _setup.isPrivate);
        parameters.Add(17, EasyAntiCheatClient.GetUserToken());
        request.Parameters = parameters;

        return request;
    }

    protected override int ReadReturnCode(OperationResponse response)
    {
        // The result is the value under key 13 of the response, unboxed to int, so a missing key
        // or a non-int value throws here.
        return (int)response.Parameters[13];
    }

    protected override void OnError(Exception exception)
    {
        // Error code 2 gets its own server reason string before the base error handling runs.
        if (serviceBehaviour.errorCode == 2)
        {
            serviceBehaviour.serverReason = ObfuscatedStrings.GetString(1517088880);
        }

        base.OnError(exception);
    }
}
