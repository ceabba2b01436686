using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class bxy : ServiceOperationBase<NamedPosition>, IServiceRequest, IAnswerOnComplete<NamedPosition>, IGetPendingInviteRequest
{
    public bxy() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517149195), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.GetPlatoonInvites;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override NamedPosition ParseResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        if (parameters == null || !parameters.ContainsKey((byte)SocialParameterCode.InviterName))
        {
            SocialCache.namedPosition = null;
            return null;
        }
        string inviterName = (string)parameters[(byte)SocialParameterCode.InviterName];
        bool useCustomAvatar = (bool)parameters[(byte)SocialParameterCode.UseCustomAvatar];
        int avatarId = (int)parameters[(byte)SocialParameterCode.AvatarId];
        SocialCache.namedPosition = new NamedPosition(inviterName, new FeatureToggle(useCustomAvatar, avatarId));
        return SocialCache.namedPosition.Clone();
    }
}
