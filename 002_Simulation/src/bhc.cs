using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class bhc : ExitAwareOperation, IServiceRequest, IServiceRequest<string>, IAnswerOnComplete, agy
{
    private string _value;

    public bhc() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetIfPlayerIsModerator;
    }

    public void Inject(string value)
    {
        _value = value;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>{ { (byte)1, _value } } };
    }
}
