using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class gk : ExitAwareOperation, IServiceRequest, IServiceRequest<SequenceNumber>, IAnswerOnComplete, ek
{
    private SequenceNumber _value;

    public gk() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.RemoveCrfShopSubmission;
    }

    public void Inject(SequenceNumber value)
    {
        _value = value;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>{ { (byte)1, _value } } };
    }
}
