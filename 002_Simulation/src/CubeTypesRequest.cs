/*
 * Server request that fetches all cube type definitions, cached process-wide in
 * GameStaticState.CubeTypeDefinitions. Execute answers straight from that cache when it is filled
 * and goes to the server only when it is null. ParseResponse fills the cache, so after one
 * successful fetch later requests skip the network until ClearCache empties it. Both paths mark
 * the task done at progress 1 and fire the completion callbacks with true.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class CubeTypesRequest : ConnectionRequestBase<ReadOnlyDictionary<CubeTypeID, BuildableItemData>>, IServiceRequest, ITask, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, BuildableItemData>>, CubeInfoRequest
{
    Action<bool> _onComplete;
    bool _isDone;
    float _progress;

    public CubeTypesRequest()
        : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126963), 3)
    {
    }

    public bool isDone
    {
        get { return _isDone; }
    }

    void SetDone(bool done)
    {
        _isDone = done;
    }

    public float GetProgress()
    {
        return _progress;
    }

    void SetProgress(float progress)
    {
        _progress = progress;
    }

    public IAbstractTask WithCompletedCallback(Action<bool> callback)
    {
        // Callbacks accumulate rather than replace each other, and returning this lets the call
        // chain.
        _onComplete += callback;
        return this;
    }

    protected override byte GetOperationCode()
    {
        return 2;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    public override void Execute()
    {
        if (GameStaticState.CubeTypeDefinitions == null)
        {
            base.Execute();
            return;
        }

        SetDone(true);
        SetProgress(1f);

        // On the cached path the answer's success handler is called directly, with a fresh
        // read-only wrapper over the shared dictionary.
        if (GetAnswer() != null && GetAnswer().succeed != null)
            GetAnswer().succeed(new ReadOnlyDictionary<CubeTypeID, BuildableItemData>(GameStaticState.CubeTypeDefinitions));

        if (_onComplete != null)
            _onComplete(true);
    }

    public void ClearCache()
    {
        GameStaticState.CubeTypeDefinitions = null;
    }

    protected override ReadOnlyDictionary<CubeTypeID, BuildableItemData> ParseResponse(OperationResponse response)
    {
        // Parameter 1 must hold a Dictionary<string, Hashtable>; any other type makes the cast
        // throw.
        Dictionary<string, Hashtable> cubeData = (Dictionary<string, Hashtable>)response.Parameters[1];
        GameStaticState.CubeTypeDefinitions = CubeDataParser.ParseCubeTypes(cubeData);

        SetDone(true);
        SetProgress(1f);
        // Completion callbacks fire before this method returns the result.
        if (_onComplete != null)
            _onComplete(true);

        return new ReadOnlyDictionary<CubeTypeID, BuildableItemData>(GameStaticState.CubeTypeDefinitions);
    }
}
