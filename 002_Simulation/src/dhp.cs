using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class dhp : ServiceOperationBase<bool>, IServiceRequest, IAnswerOnComplete<bool>, zm
{
    public dhp() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.HasNewPreviousBattleRewardsRequest;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override bool ParseResponse(OperationResponse response)
    {
        object hasNew;
        return response.Parameters != null && response.Parameters.TryGetValue((byte)SocialParameterCode.HasNewPreviousBattleResults, out hasNew) && (bool)hasNew;
    }
}
