/*
 * Server request for practice mode over Photon. It sends operation 117 with key 136 set to the
 * practice mode type and parses the byte array under response key 137 into
 * GameStaticState.ConfigurationSource. Once that source is set, Execute answers from it without
 * sending anything.
 */
using System.Collections.Generic;

class PracticeModeRequest : BoolOperationBase<CampaignRobotList>, IPracticeModeService
{
    public PracticeModeRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127857), 3) { }

    protected override byte GetOperationCode()
    {
        return 117;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        ExitGames.Client.Photon.OperationRequest operationRequest = new ExitGames.Client.Photon.OperationRequest
        {
            Parameters = new Dictionary<byte, object>()
        };

        operationRequest.Parameters[136] = GameModeType.PraticeMode;

        operationRequest.OperationCode = GetOperationCode();

        return operationRequest;
    }

    protected override CampaignRobotList ParseResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        var result = new InGameStatsReader(response[137] as byte[]);
        // Storing the reader here is what makes later Execute calls take the cached branch.
        GameStaticState.ConfigurationSource = result;
        return result.GetStats().CastToOriginalList();
    }

    public override void Execute()
    {
        if (isFromCache == false)
        {
            base.Execute();
        }
        else
        {
            // The success callback is optional; Complete still runs when there is none.
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(GetCache());
            }

            Complete();
        }
    }

    private bool isFromCache
    {
        get
        {
            return GameStaticState.ConfigurationSource != null;
        }
    }

    private CampaignRobotList GetCache()
    {
        return GameStaticState.ConfigurationSource.GetStats().CastToOriginalList();
    }
}
