/// <summary>
/// Gets the friend list with Photon operation 4 and keeps it in SocialCache.friends, so later
/// requests are answered from the cache without a server call. The cancelled flag forces a refetch
/// by clearing the cache first. ParseResponse fills the cache and then attaches a FeatureToggle to
/// each friend whose name matches a returned property table. isDone becomes true on a cache hit, on
/// parse, or on error.
/// </summary>
internal sealed class GetFriendsRequest : ServiceOperationBase<FriendListHolder>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<FriendListHolder>, FriendListRequest2 {
    private bool cancelled = false;

    private bool done = false;

    public GetFriendsRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517148878), 0) {
    }

    protected override byte GetOperationCode() {
        return (byte)4;
    }

    public bool GetCancelled() {
        return this.cancelled;
    }

    public void SetCancelled(bool value) {
        this.cancelled = value;
    }
    public override void Execute() {
        // When cancelled is set, the cached list is dropped and a fresh server request is sent.
        if (this.GetCancelled()) {
            SocialCache.friends = null;
            base.Execute();
        } else {
            if (null != SocialCache.friends) {
                this.SetDone(true);

                // On a cache hit the succeed callback runs at once with a read-only view, but only
                // if both the answer and its callback are set.
                if (null != this.GetAnswer() && null != this.GetAnswer().succeed) {
                    this.GetAnswer().succeed(new FriendListHolder(SocialCache.friends.AsReadOnly()));
                }
            } else {
                base.Execute();
            }
        }
    }

    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest() {
        ExitGames.Client.Photon.OperationRequest opReq = new ExitGames.Client.Photon.OperationRequest();
        opReq.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
        opReq.OperationCode = this.GetOperationCode();
        return opReq;
    }

    protected override FriendListHolder ParseResponse(ExitGames.Client.Photon.OperationResponse opRes) {
        this.SetDone(true);

        System.Collections.Generic.Dictionary<byte, object> parameters = opRes.Parameters;
        // Parameter 5 holds the friends and parameter 9 their property tables. A missing key or
        // wrong type throws.
        Friend[] friendArray = (Friend[]) parameters[5];
        SocialCache.friends = new System.Collections.Generic.List<Friend>(friendArray);

        ExitGames.Client.Photon.Hashtable[] friendProperties = (ExitGames.Client.Photon.Hashtable[]) parameters[9];
        for (int i = 0; i < friendArray.Length; i++) {
            Friend friend = friendArray[i];
            // Matches each friend to a table by name. The break makes the first matching table
            // win. A friend with no match gets no extra data.
            for (int j = 0; j < friendProperties.Length; j++) {
                if (friend.Name == (string)friendProperties[j][ObfuscatedStrings.GetString(1517074114)]) {
                    bool enabled = (bool)friendProperties[j][ObfuscatedStrings.GetString(1517074101)];
                    int value = (int)friendProperties[j][ObfuscatedStrings.GetString(1517074050)];
                    FeatureToggle toggle = new FeatureToggle(enabled, value);

                    friend.SetExtraData(toggle);
                    break;
                }
            }
        }

        // Returns a read-only view of the newly cached list, the same shape the cache-hit path
        // returns.
        return new FriendListHolder(SocialCache.friends.AsReadOnly());
    }

    protected override void OnError(System.Exception exception) {
        this.SetDone(true);
        base.OnError(exception);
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
}
