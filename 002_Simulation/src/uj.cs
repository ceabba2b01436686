using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class uj : ExitAwareOperation, IServiceRequest, IServiceRequest<EmptyPlaceholder>, IAnswerOnComplete, SubmitConfigRequest
{
    private EmptyPlaceholder _value;

    public uj() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.ValidateUser;
    }

    public void Inject(EmptyPlaceholder value)
    {
        _value = value;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>{ { (byte)1, _value } } };
    }
}
