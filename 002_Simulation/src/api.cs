using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class api : SocialRequestBase, IServiceRequest, IServiceRequest<ClanInfo>, IAnswerOnComplete, CreateClanRequest
{
    private ClanInfo _clanInfo;

    public api() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517150156), 0)
    {
    }

    public void Inject(ClanInfo clanInfo)
    {
        _clanInfo = clanInfo;
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.CreateClan;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters[(byte)SocialParameterCode.ClanName] = _clanInfo.ClanName;
        parameters[(byte)SocialParameterCode.ClanDescription] = _clanInfo.ClanDescription;
        parameters[(byte)SocialParameterCode.ClanType] = (int)_clanInfo.ClanType;
        if (_clanInfo.ClanAvatar != null)
        {
            parameters[(byte)SocialParameterCode.ClanAvatar] = _clanInfo.ClanAvatar;
        }
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    protected override void ReadResponse(OperationResponse response)
    {
        SocialCache.clanInfo = new ClanInfo(_clanInfo.ClanName, _clanInfo.ClanDescription, _clanInfo.ClanType, 1);
        SocialCache.resultCache = new Dictionary<string, ResultEntry>();
    }
}
