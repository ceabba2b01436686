using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class GameOperationRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, AnalyticsRequest
{
    public GameOperationRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517133289), 0)
    {

    }

    protected override byte OperationCode6()
    {
        return 124;
    }

    protected override OperationRequest CreateRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = OperationCode6()
        };

    }
}
