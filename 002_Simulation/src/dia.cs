using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class dia : ServiceOperationBase<ClanMemberSnapshot>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ClanMemberSnapshot>, YourClanRequest
{
    private bool _isDone;

    private bool _handled;

    public dia() : base(ObfuscatedStrings.GetString(1517150184), ObfuscatedStrings.GetString(1517150156), 0)
    {
    }

    public bool isDone
    {
        get { return _isDone; }
    }

    public bool IsHandled()
    {
        return _handled;
    }

    public void SetHandled(bool handled)
    {
        _handled = handled;
    }

    public override void Execute()
    {
        _isDone = false;
        if (SocialCache.clanInfo != null && SocialCache.clanCache != null)
        {
            _isDone = true;
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new ClanMemberSnapshot(SocialCache.clanInfo, DictionaryCollectionExtensions.ToArray(SocialCache.clanCache.Values), SocialCache.clanRating.GetValueOrDefault()));
            }
            return;
        }
        base.Execute();
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.GetMyClanInfo;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override ClanMemberSnapshot ParseResponse(OperationResponse response)
    {
        Hashtable[] memberTables = (Hashtable[])response.Parameters[(byte)SocialParameterCode.ClanMembers];
        ClanMemberEntry[] members = new ClanMemberEntry[memberTables.Length];
        SocialCache.clanCache = new Dictionary<string, ClanMemberEntry>();
        for (int i = 0; i < memberTables.Length; i++)
        {
            members[i] = ClanMemberEntry.FromHashtable(memberTables[i]);
            SocialCache.clanCache[members[i].Name] = members[i];
        }
        float clanStat = (float)response.Parameters[(byte)SocialParameterCode.XPToRobitsConversionRatio];
        string name = (string)response.Parameters[(byte)SocialParameterCode.ClanName];
        string description = (string)response.Parameters[(byte)SocialParameterCode.ClanDescription];
        ClanType clanType = (ClanType)(int)response.Parameters[(byte)SocialParameterCode.ClanType];
        SocialCache.clanInfo = new ClanInfo(name, description, clanType, members.Length);
        SocialCache.clanRating = clanStat;
        SocialCache.resultCache = new Dictionary<string, ResultEntry>();
        return new ClanMemberSnapshot(SocialCache.clanInfo, members, clanStat);
    }

    protected override void OnCompleted()
    {
        _isDone = true;
        base.OnCompleted();
    }

    protected override void OnError(System.Exception exception)
    {
        _isDone = true;
        base.OnError(exception);
    }
}
