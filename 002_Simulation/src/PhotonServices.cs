/*
 * Defines a base for broadcasters whose priority comes from a web services event code. It also
 * defines a clan-info request that answers from SocialCache.clanInfo when that is set; otherwise
 * it runs operation 43 and fills the cache from the response. isDone becomes true on a cached
 * answer, on a parsed response and on an error.
 */
using System;
using ExitGames.Client.Photon;
using Services.Web.Photon;
using SocialServiceLayer;
using Svelto.ServiceLayer;
using Svelto.Tasks;

abstract class PhotonEventCodeBase<T> : WeakActionBroadcaster<T>
{
    public abstract WebServicesEventCode GetEventCode();

    protected PhotonEventCodeBase()
    {
    }

    /// <summary>
    /// The event code is cast to byte, so only its low 8 bits count as the priority.
    /// </summary>
    public override int GetPriority()
    {
        return (byte) this.GetEventCode();
    }
}

sealed class GetClanInfoRequest2 :
    ServiceOperationBase<ClanInfo>,
    IServiceRequest,
    IAbstractTask,
    ITask,
    IAnswerOnComplete<ClanInfo>,
    ClanInfoRequest6
{
    bool _isDone;
    public bool isDone { get { return this._isDone; } }

    public GetClanInfoRequest2() : base("unity_api", "auth/clanprimary", 0) {}

    void SetDone(bool done) { this._isDone = done; }

    public override void Execute()
    {
        // A cached value skips the network call, and the answer's succeed is called before Execute
        // returns.
        if(SocialCache.clanInfo != null) {
            this.SetDone(true);
            if(GetAnswer() != null && GetAnswer().succeed != null) {
                GetAnswer().succeed(SocialCache.clanInfo);
            }
        } else {
            base.Execute();
        }
    }

    protected override ClanInfo ParseResponse(OperationResponse response)
    {
        this.SetDone(true);
        // Without key 31 the result is null and the cache stays empty, so the next Execute goes to
        // the server again.
        if(!response.Parameters.ContainsKey(31)) {
            return null;
        }
        string clanName = (string) response.Parameters[31];
        string clanDescription = (string) response.Parameters[32];
        ClanType clanType;
        // Keys 31, 32 and 34 supply the name, description and type. The last ClanInfo argument is
        // always 1 here.
        clanType = (ClanType) (int) response.Parameters[34];
        SocialCache.clanInfo = new ClanInfo(clanName, clanDescription, clanType, 1);

        return SocialCache.clanInfo;
    }

    protected override void OnError(Exception exception)
    {
        this.SetDone(true);
        base.OnError(exception);
    }

    protected override byte GetOperationCode()
    {
        return 43;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest();
    }
}
