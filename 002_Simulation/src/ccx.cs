using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class ccx : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, dqm
{
    public ccx() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetClassicOverclockLevel;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }
}
