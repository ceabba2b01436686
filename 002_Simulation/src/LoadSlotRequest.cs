using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class LoadSlotRequest : ServiceRequestBase<SlotInfo>, IServiceRequest, IAnswerOnComplete<SlotInfo>, ISlotRequest
{
    public LoadSlotRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517084344), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.AddNewGarageSlotRequest;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override SlotInfo ParseResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        return new SlotInfo(Convert.ToUInt32(parameters[1]), (string)parameters[2], (string)parameters[3]);
    }
}
