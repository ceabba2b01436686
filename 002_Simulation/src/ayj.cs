using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class ayj : ServiceRequestBase<TargetFlags>, IServiceRequest, IAnswerOnComplete<TargetFlags>, ccq, TargetFlagsRequest
{
    public ayj() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetAccountRights;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override TargetFlags ParseResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        return new TargetFlags(ReadFlag(parameters, 1), ReadFlag(parameters, 2), ReadFlag(parameters, 3));
    }

    private static bool ReadFlag(Dictionary<byte, object> parameters, byte key)
    {
        object value;
        return parameters.TryGetValue(key, out value) && Convert.ToBoolean(value);
    }
}
