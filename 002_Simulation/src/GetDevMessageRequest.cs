using ExitGames.Client.Photon;
using Services.Web.Photon;
using System.Collections.Generic;

internal sealed class GetDevMessageRequest : ConnectionRequestBase<string>, DevMessageRequest
{
    public GetDevMessageRequest()
        : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetDevMessage;
    }

    override protected OperationRequest BuildOperationRequest()
    {
        return new OperationRequest()
        {
            Parameters    = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    override protected string ParseResponse(OperationResponse response)
    {
        return (string)response.Parameters[(byte)2];
    }
}
