using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class aza : ExitAwareOperation, IServiceRequest, IServiceRequest<SlotHandle>, IAnswerOnComplete, SetThumbnailTimerCommand
{
    private SlotHandle _slotHandle;

    public aza() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
    {
    }

    public void Inject(SlotHandle slotHandle)
    {
        _slotHandle = slotHandle;
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.UpdateThumbnailVersionRequest;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters[1] = _slotHandle.slot.ToString();
        parameters[2] = _slotHandle.identifier;
        parameters[3] = _slotHandle.version;
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }
}
