/*
 * Builds a Photon operation request that carries operation code 124 and an empty parameter
 * dictionary. The base constructor receives two table strings and a zero.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class GameOperationRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, AnalyticsRequest
{
    public GameOperationRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517133289), 0)
    {

    }

    protected override byte GetOperationCode()
    {
        return 124;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        // Calling GetOperationCode here keeps the built request and the reported code the same.
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };

    }
}
