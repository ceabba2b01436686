using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class bno : ServiceRequestBase<float>, IServiceRequest, IAnswerOnComplete<float>, ScaleRequest
{
    public bno() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.LoadRecyclerPremiumMultiplier;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override float ParseResponse(OperationResponse response)
    {
        return Convert.ToSingle(response.Parameters[1]);
    }
}
