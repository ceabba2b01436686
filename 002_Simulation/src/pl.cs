using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class pl : ServiceOperationBase<ClanMemberSnapshot>, IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanMemberSnapshot>, AnotherClanRequest
{
    private string _clanName;

    public pl() : base(ObfuscatedStrings.GetString(1517150184), ObfuscatedStrings.GetString(1517150156), 0)
    {
    }

    public void Inject(string clanName)
    {
        _clanName = clanName;
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.GetClanInfo;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters[(byte)SocialParameterCode.ClanName] = _clanName;
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    protected override ClanMemberSnapshot ParseResponse(OperationResponse response)
    {
        Hashtable[] memberTables = (Hashtable[])response.Parameters[(byte)SocialParameterCode.ClanMembers];
        ClanMemberEntry[] members = new ClanMemberEntry[memberTables.Length];
        for (int i = 0; i < memberTables.Length; i++)
        {
            members[i] = ClanMemberEntry.FromHashtable(memberTables[i]);
        }
        float clanStat = (float)response.Parameters[(byte)SocialParameterCode.XPToRobitsConversionRatio];
        string name = (string)response.Parameters[(byte)SocialParameterCode.ClanName];
        string description = (string)response.Parameters[(byte)SocialParameterCode.ClanDescription];
        ClanType clanType = (ClanType)(int)response.Parameters[(byte)SocialParameterCode.ClanType];
        return new ClanMemberSnapshot(new ClanInfo(name, description, clanType, members.Length), members, clanStat);
    }
}
