using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class cop : ExitAwareOperation, IServiceRequest, IServiceRequest<uint>, IAnswerOnComplete, aev
{
    private uint _value;

    public cop() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.DeleteGarageSlotRequest;
    }

    public void Inject(uint value)
    {
        _value = value;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>{ { (byte)1, _value } } };
    }
}
