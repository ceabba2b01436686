using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class FriendListRequest : ExitAwareOperation, IServiceRequest, IAnswerOnComplete, avy
{
    public FriendListRequest() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.GetDailyLoginBonus;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }
}
