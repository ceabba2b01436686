/// <summary>
/// Sends Photon operation 57 carrying a user name and receives a map from name to integer. It feeds
/// that map into cached clan members and returns it wrapped in a NameIndexMap. Inject must be
/// called before Execute; otherwise BuildOperationRequest sends a null name under parameter 31.
/// isDone becomes true on a parsed response, on completion, or on error.
/// </summary>
internal sealed class FetchValuesRequest : ServiceOperationBase<NameIndexMap>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<NameIndexMap>, ClanNameRequest {
    private string userName;

    private bool done = false;

    public FetchValuesRequest() : base(ObfuscatedStrings.GetString(1517149966), ObfuscatedStrings.GetString(1517149923), 0) {
    }

    public bool isDone
    {
        get
        {
            return this.done;
        }
    }

    private void SetDone(bool value) {
        this.done = value;
    }
    protected override void OnCompleted() {
        base.OnCompleted();

        this.SetDone(true);
    }

    protected override byte GetOperationCode() {
        return (byte)57;
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest() {
        ExitGames.Client.Photon.OperationRequest opReq = new ExitGames.Client.Photon.OperationRequest();
        opReq.OperationCode = this.GetOperationCode();
        System.Collections.Generic.Dictionary<byte, object> ops = opReq.Parameters = new System.Collections.Generic.Dictionary<byte, object>();

        ops.Add((byte)31, this.userName);

        return opReq;
    }

    protected override NameIndexMap ParseResponse(ExitGames.Client.Photon.OperationResponse opRes) {
        System.Collections.Generic.Dictionary<byte, object> parameters = opRes.Parameters;
        // A response without parameter 48 throws before any cache entry changes.
        if (!parameters.ContainsKey((byte)48)) {
            throw new System.Exception(ObfuscatedStrings.GetString(1517149879));
        }

        System.Collections.Generic.Dictionary<string, int> dictionary = (System.Collections.Generic.Dictionary<string, int>) parameters[(byte)48];

        // Enumerates a new dictionary built from SocialCache.clanCache. Names missing from the
        // response leave that member untouched, and response names with no cached member are
        // ignored.
        var friendsDict = new System.Collections.Generic.Dictionary<string, ClanMemberEntry>(SocialCache.clanCache);
        foreach (var pair in friendsDict)
        {
            if (dictionary.ContainsKey(pair.Value.Name))
            {
                pair.Value.SetSeasonXp(dictionary[pair.Value.Name]);
            }
        }

        this.SetDone(true);

        // The returned NameIndexMap wraps the same dictionary received from the server.
        return new NameIndexMap(dictionary);
    }
    public void Inject(string userName) {
        this.userName = userName;
    }

    /// <summary>
    /// Only defers to the base class. Completion and errors arrive through OnCompleted and OnError.
    /// </summary>
    public override void Execute() {
        base.Execute();
    }

    protected override void OnError(System.Exception exception) {
        this.SetDone(true);
        base.OnError(exception);
    }
}
