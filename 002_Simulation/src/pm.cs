using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class pm : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<string>, abv
{
    private string _userName;

    public pm() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.ReclaimSeasonRewardsRequest;
    }

    public void Inject(string userName)
    {
        _userName = userName;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object> { { (byte)SocialParameterCode.UserName, _userName } }
        };
    }
}
