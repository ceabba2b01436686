using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal sealed class lj : ServiceOperationBase<SquadRoster>, IServiceRequest, IAnswerOnComplete<SquadRoster>, ClanInfoRequest4
{
    public lj() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517147917), 0)
    {
    }

    public void ClearCache()
    {
        SocialCache.squadRoster = null;
    }

    public override void Execute()
    {
        if (SocialCache.squadRoster != null)
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed((SquadRoster)SocialCache.squadRoster.Clone());
            }
            return;
        }
        base.Execute();
    }

    protected override byte GetOperationCode()
    {
        return (byte)SocialOperationCode.GetPlatoonData;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override SquadRoster ParseResponse(OperationResponse response)
    {
        Dictionary<byte, object> parameters = response.Parameters;
        string platoonId = ParameterDictionaryExtensions.GetParameter<string>(parameters, SocialParameterCode.PlatoonId);
        string leader = ParameterDictionaryExtensions.GetParameter<string>(parameters, SocialParameterCode.PlatoonLeader);
        LobbyPlayer[] members = ParameterDictionaryExtensions.GetParameter<LobbyPlayer[]>(parameters, SocialParameterCode.UserList);
        SocialCache.squadRoster = new SquadRoster(platoonId, leader);
        for (int i = 0; i < members.Length; i++)
        {
            SocialCache.squadRoster.AddMember(members[i]);
        }
        return (SquadRoster)SocialCache.squadRoster.Clone();
    }
}
