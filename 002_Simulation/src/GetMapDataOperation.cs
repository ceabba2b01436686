/*
 * Fetches an id-to-id table from the server as a Photon request with operation code 16 and no
 * parameters. ParseResponse converts the reply and stores it in GameStaticState.UpgradeIdMap. It
 * then marks the task done at progress 1 and calls each callback added through WithCallback with
 * true.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class GetMapDataOperation : ConnectionRequestBase<Dictionary<uint, uint>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<Dictionary<uint, uint>>, IGetMapDataRequest
{
    public GetMapDataOperation() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126027), 3)
    { }

    [MethodImpl(MethodImplOptions.Synchronized)]
    void AddCallback(Action<bool> action)
    {
        _onDone += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    void RemoveCallback(Action<bool> action)
    {
        _onDone -= action;
    }

    protected override byte GetOperationCode()
    {
        return 16;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        OperationRequest request = new OperationRequest()
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode(),
        };

        return request;
    }

    /// <summary>
    /// Reads reply parameter 16 as Dictionary&lt;int, int&gt; and casts each pair to uint. In the
    /// default unchecked context a negative value wraps, so -1 becomes 4294967295. Distinct int
    /// keys stay distinct after the cast, so Add meets no duplicate.
    /// </summary>
    protected override Dictionary<uint, uint> ParseResponse(OperationResponse response)
    {
        Dictionary<uint, uint> summaries = new Dictionary<uint, uint>();

        var dictionary = (Dictionary<int, int>)response.Parameters[16];

        foreach (var kvp in dictionary)
            summaries.Add((uint)kvp.Key, (uint)kvp.Value);

        // The static map gets its own copy, and the method returns that copy, not summaries.
        GameStaticState.UpgradeIdMap = new Dictionary<uint, uint>(summaries);

        SetDone(true);
        SetProgress(1f);
        if (_onDone != null)
            _onDone(true);

        return GameStaticState.UpgradeIdMap;
    }

    public IAbstractTask WithCallback(Action<bool> isDone)
    {
        _onDone += isDone;

        return this;
    }

    #region IProgress
    public bool isDone { get { return _isDone; } }

    void SetDone(bool enabled)
    {
        _isDone = enabled;
    }

    public float GetProgress()
    {
        return _progress;
    }

    void SetProgress(float progress)
    {
        _progress = progress;
    }
    #endregion

    event Action<bool> _onDone;
    bool _isDone;
    float _progress;
}
