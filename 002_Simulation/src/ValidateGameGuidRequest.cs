/*
 * Photon service request with operation code 127. It sends no parameters and reads back a success
 * flag plus a registry of id pairs, which it merges into the static GameStaticState.UpgradeIdMap.
 */
using System.Collections.Generic;
using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class ValidateGameGuidRequest : BoolOperationBase<bool>, IServiceRequest, IAnswerOnComplete<bool>, IRequestMarker3
{
    public ValidateGameGuidRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517132774), 0)
    { }

    protected override byte GetOperationCode(){
        return 127;
    }

    override protected OperationRequest BuildOperationRequest(){
        return new OperationRequest() { Parameters = new Dictionary<byte, object>(), OperationCode = GetOperationCode() };
    }

    protected override void OnError(Exception exception)
    {
        // Complete runs before the base error handling, so the request is completed even on
        // failure.
        Complete();
        base.OnError(exception);
    }

    protected override bool ParseResponse(OperationResponse operationResponse)
    {
        bool isSuccess = Convert.ToBoolean(operationResponse.Parameters[147]);

        if (GameStaticState.UpgradeIdMap == null)
        {
             GameStaticState.UpgradeIdMap = new Dictionary<uint, uint>();
        }
        
        var idRegistry = operationResponse.Parameters[73] as Dictionary<string, int>;

        foreach (KeyValuePair<string, int> idPair in idRegistry)
        {
            // The keys are hex text, so "1A" becomes 26. A value overwrites any existing entry for
            // its key, and the map is not cleared here, so ids from earlier responses remain.
            var playerInstId = Convert.ToUInt32(idPair.Key, 16);
            var megabotInstId = Convert.ToUInt32(idPair.Value);

            GameStaticState.UpgradeIdMap[playerInstId] = megabotInstId;
        }
        return isSuccess;
    }
}
