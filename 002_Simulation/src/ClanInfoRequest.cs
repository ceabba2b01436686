/*
 * Sends a clan update to the social service as operation 42, and on the response copies the sent
 * values into the shared social cache. Inject must supply the clan info before the request is
 * built. Each field is sent and cached only when it is set.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class ClanInfoRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<ClanInfo2>, IClanResponse
{
    ClanInfo2 _clanInfo;

    public ClanInfoRequest() :
        base(ObfuscatedStrings.GetString(1517147790), ObfuscatedStrings.GetString(1517147752), 0)
    {
        
    }

    protected override byte GetOperationCode() { return 42; }

    protected override OperationRequest BuildOperationRequest()
    {
        var requestParams = new Dictionary<byte, object>();

        // Parameter keys 33, 32 and 34 carry the emblem, the name and the type; a missing field is
        // simply left out of the request.
        if (_clanInfo.GetEmblemData() != null)
            requestParams.Add(33, _clanInfo.GetEmblemData());

        if (_clanInfo.GetClanName() != null)
            requestParams.Add(32, _clanInfo.GetClanName());

        if (_clanInfo.GetClanType().HasValue)
            requestParams.Add(34, _clanInfo.GetClanType().Value);

        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = requestParams };
    }

    public void Inject(ClanInfo2 clanInfo)
    {
        _clanInfo = clanInfo;
    }

    /// <summary>
    /// Caches the values that were sent, without reading the response, and then hands the response
    /// to the base class; the name is stored in ClanDescription.
    /// </summary>
    public override void OnOperationResponse(OperationResponse response)
    {
        if (_clanInfo.GetEmblemData() != null)
            SocialCache.clanInfo.ClanAvatar = _clanInfo.GetEmblemData();

        if (_clanInfo.GetClanName() != null)
            SocialCache.clanInfo.ClanDescription = _clanInfo.GetClanName();

        if (_clanInfo.GetClanType().HasValue)
            SocialCache.clanInfo.ClanType = _clanInfo.GetClanType().Value;
        
        base.OnOperationResponse(response);
    }
}
