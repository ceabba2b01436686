/// <summary>
/// Fetches a spawn configuration over Photon operation 92, then keeps it in a static cache. Execute
/// answers from GameStaticState.PrimaryCache when that is set, and sends the request only when it
/// is not. ParseResponse fills that cache from the reply. Both paths mark the task done with
/// progress 1 and give callers a new SpawnConfig built from the cached one.
/// </summary>
internal sealed class GetMatchConfigRequest : ConnectionRequestBase<SpawnConfig>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<SpawnConfig>, IGetMatchConfigRequest {
    private bool _isDone;

    private float _progress;
    public GetMatchConfigRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718), 0) {
    }
    protected override byte GetOperationCode() {
        return 92;
    }
    /// <summary>
    /// A cached config skips the network call. The success callback, when one is set, gets a copy,
    /// and the task completes at once.
    /// </summary>
    public override void Execute() {
        if (GameStaticState.PrimaryCache != null) {
            if (GetAnswer() != null && GetAnswer().succeed != null) {
                GetAnswer().succeed.Invoke(new SpawnConfig(GameStaticState.PrimaryCache));
            }
            MarkDone();
        } else {
            base.Execute();
        }
    }
    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest() {
        return new ExitGames.Client.Photon.OperationRequest(){OperationCode = GetOperationCode()};
    }
    protected override SpawnConfig ParseResponse(ExitGames.Client.Photon.OperationResponse response) {
        // Parameter 110 holds a hashtable with one int array and three floats under fixed keys.
        // These casts throw if the reply carries other types.
        ExitGames.Client.Photon.Hashtable config = (ExitGames.Client.Photon.Hashtable)response[110];
        int[] values = (int[])config[ObfuscatedStrings.GetString(1517129908)];
        float firstFactor = (float)config[ObfuscatedStrings.GetString(1517129887)];
        float secondFactor = (float)config[ObfuscatedStrings.GetString(1517129858)];
        float thirdFactor = (float)config[ObfuscatedStrings.GetString(1517129833)];
        GameStaticState.PrimaryCache = new SpawnConfig(values, firstFactor, secondFactor, thirdFactor);
        MarkDone();
        return new SpawnConfig(GameStaticState.PrimaryCache);
    }
    private void MarkDone() {
        SetDone(true);
        SetProgress(1f);
    }
    public Svelto.Tasks.IAbstractTask Await(System.Action<bool> onComplete) {
        return null;
    }
    public bool isDone {
        get {
            return _isDone;
        }
    }
    private void SetDone(bool done) {
        _isDone = done;
    }
    public float GetProgress() {
        return _progress;
    }
    private void SetProgress(float progress) {
        _progress = progress;
    }
}
