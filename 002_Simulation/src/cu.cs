using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class cu : ExitAwareOperation, IServiceRequest, IServiceRequest<akg>, IAnswerOnComplete, dqp
{
    private akg _value;

    public cu() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.SaveRobotRequest;
    }

    public void Inject(akg value)
    {
        _value = value;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>{ { (byte)1, _value } } };
    }
}
