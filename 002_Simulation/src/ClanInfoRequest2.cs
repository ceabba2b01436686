using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class ClanInfoRequest2 : ServiceOperationBase<ClanInfo[]>, IServiceRequest, IServiceRequest<ClanSearchParams>, IAnswerOnComplete<ClanInfo[]>, GetClanListRequest
{
    private ClanSearchParams _searchParams;

    public ClanInfoRequest2() : base(ObfuscatedStrings.GetString(1517148019), ObfuscatedStrings.GetString(1517147983), 0)
    {
    }

    public void Inject(ClanSearchParams searchParams)
    {
        _searchParams = searchParams;
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.SearchClans;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        int[] clanTypes = new int[_searchParams.ClanTypes.Length];
        for (int i = 0; i < clanTypes.Length; i++)
        {
            clanTypes[i] = (int)_searchParams.ClanTypes[i];
        }
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object>
            {
                { (byte)SocialParameterCode.SearchString, _searchParams.SearchText },
                { (byte)SocialParameterCode.ClanSize, new int[] { _searchParams.MinClanSize, _searchParams.MaxClanSize } },
                { (byte)SocialParameterCode.ClanType, clanTypes },
                { (byte)SocialParameterCode.StartRange, 0 },
                { (byte)SocialParameterCode.EndRange, _searchParams.PageSize }
            }
        };
    }

    protected override ClanInfo[] ParseResponse(OperationResponse response)
    {
        Hashtable[] rows = (Hashtable[])response.Parameters[(byte)SocialParameterCode.Clans];
        ClanInfo[] clans = new ClanInfo[rows.Length];
        for (int i = 0; i < rows.Length; i++)
        {
            Hashtable row = rows[i];
            clans[i] = new ClanInfo((string)row[(byte)SocialParameterCode.ClanName], (string)row[(byte)SocialParameterCode.ClanDescription], (ClanType)(int)row[(byte)SocialParameterCode.ClanType], (int)row[(byte)SocialParameterCode.ClanSize]);
        }
        return clans;
    }
}
