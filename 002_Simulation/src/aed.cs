using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class aed : ExitAwareOperation, IServiceRequest, IServiceRequest<int>, IAnswerOnComplete, bgf
{
    private int _value;

    public aed() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.RetrieveCrfItemData;
    }

    public void Inject(int value)
    {
        _value = value;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>{ { (byte)1, _value } } };
    }
}
