using System.Collections.Generic;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using Svelto.ServiceLayer;

internal sealed class ayz : ExitAwareOperation, IServiceRequest, IServiceRequest<FeatureToggle>, IAnswerOnComplete, cym
{
    private FeatureToggle _avatarInfo;

    public ayz() : base(ObfuscatedStrings.GetString(1517074033), string.Empty, 0) { }

    protected override byte GetOperationCode()
    {
        return (byte)WebServicesOperationCode.SetAvatarInfo;
    }

    public void Inject(FeatureToggle avatarInfo)
    {
        _avatarInfo = avatarInfo;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object> { { (byte)1, _avatarInfo.Enabled }, { (byte)2, _avatarInfo.Priority } }
        };
    }
}
