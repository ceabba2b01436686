using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class afo : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<SerializedCounts>, cpn
{
    private SerializedCounts _xpInputs;

    public afo() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.DistributePostBattleXPUpdatesRequest;
    }

    public void Inject(SerializedCounts xpInputs)
    {
        _xpInputs = xpInputs;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object> { { (byte)SocialParameterCode.PlayerXPInputsForDistribution, _xpInputs.Serialize() } }
        };
    }
}
