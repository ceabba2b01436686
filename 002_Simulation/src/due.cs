using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class due : ServiceRequestBase<uint>, IServiceRequest, IServiceRequest<SlotReference>, IAnswerOnComplete<uint>, SaveSlotVersionRequest
{
    private SlotReference _slotReference;

    public due() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    public void Inject(SlotReference slotReference)
    {
        _slotReference = slotReference;
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.UpdateThumbnailVersionRequest;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters[1] = _slotReference.slot.ToString();
        parameters[2] = _slotReference.index;
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    protected override uint ParseResponse(OperationResponse response)
    {
        object version;
        if (response.Parameters != null && response.Parameters.TryGetValue(2, out version))
        {
            return Convert.ToUInt32(version);
        }
        return _slotReference.index;
    }
}
