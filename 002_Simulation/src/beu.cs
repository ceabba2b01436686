using System.Collections.Generic;
using ChatServiceLayer.Photon;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class beu : DelayedFallbackTask, IServiceRequest, IAnswerOnComplete, vj
{
    public beu() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517075048), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)ChatOperationCode.SubscribeAllJoinedChannels;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var parameters = new Dictionary<byte, object>();

        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }
}
