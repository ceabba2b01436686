/*
 * A request with operation code 18 that fetches one enabled flag and keeps it in
 * GameStaticState.ActiveSession. Execute answers from that static value when it is set and sends
 * nothing. Otherwise ParseResponse reads the flag from response parameter 17 and stores it, so
 * later calls are answered locally.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class PlayerInfoRequest : ConnectionRequestBase<ToggleState>, IServiceRequest, IAnswerOnComplete<ToggleState>, IPlayerInfoRequest
{
    public PlayerInfoRequest()
    : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127015), 3)
    {
    }

    [SpecialName]
    protected override byte GetOperationCode()
    {
        return 18;
    }

    public override void Execute()
    {
        // Nothing in this class clears ActiveSession, so once set it is returned on every later
        // Execute.
        if (GameStaticState.ActiveSession != null)
        {
            if (GetAnswer() != null)
            {
                Action<ToggleState> callback = GetAnswer().succeed;
                if (callback != null)
                {
                    callback(GameStaticState.ActiveSession);
                }
            }

            return;
        }

        base.Execute();
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
                Parameters = new Dictionary<byte, object>(),
                OperationCode = GetOperationCode()
        };
    }

    protected override ToggleState ParseResponse(OperationResponse response)
    {
        // Parameter 17 must be a Hashtable holding a bool under the key. A missing key or another
        // type makes the cast throw.
        Hashtable parameters = (Hashtable)response.Parameters[(byte)17];
        GameStaticState.ActiveSession = new ToggleState
        {
                isEnabled = (bool)parameters[ObfuscatedStrings.GetString(1517126983)]
        };
        return GameStaticState.ActiveSession;
    }
}
