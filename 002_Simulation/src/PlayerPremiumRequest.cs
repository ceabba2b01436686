/*
 * Request for a scale factor that avoids the server when it can. Execute first tries the cached
 * factor in GameStaticState.SelectedScale, then a value inside the cached room properties, and
 * only then the server. ParseResponse stores both the properties and the factor, so later calls
 * use the first path. ClearCache empties both caches. Every path marks the task done at progress 1
 * and fires the completion callbacks with true.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class PlayerPremiumRequest : ConnectionRequestBase<ScaleFactorData>, IServiceRequest, ITask, IAnswerOnComplete<ScaleFactorData>, IPlayerPremiumRequest
{
    Action<bool> _onComplete;
    bool _isDone;
    float _progress;

    public PlayerPremiumRequest()
        : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128164), 3)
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
        _onComplete += callback;
        return this;
    }

    protected override byte GetOperationCode()
    {
        return 5;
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
        if (GameStaticState.SelectedScale.HasValue)
        {
            ScaleFactorData cached = new ScaleFactorData();
            cached.factor = GameStaticState.SelectedScale.Value;
            AnswerFromCache(cached);
        }
        else if (GameStaticState.RoomPropertyCache != null
                 && GameStaticState.RoomPropertyCache.ContainsKey(ObfuscatedStrings.GetString(1517128140)))
        {
            ScaleFactorData stored = new ScaleFactorData();
            // Reading from the room property cache does not set SelectedScale, so this lookup
            // repeats on each call until a server response arrives.
            stored.factor = (float)Convert.ToDouble(
                GameStaticState.RoomPropertyCache[ObfuscatedStrings.GetString(1517128140)][ObfuscatedStrings.GetString(1517128131)]);
            AnswerFromCache(stored);
        }
        else
        {
            base.Execute();
        }
    }

    public void ClearCache()
    {
        GameStaticState.RoomPropertyCache = null;
        GameStaticState.SelectedScale = null;
    }

    protected override ScaleFactorData ParseResponse(OperationResponse response)
    {
        // Parameter 1 must be a Dictionary<string, Hashtable>, or the cast throws.
        Dictionary<string, Hashtable> properties = (Dictionary<string, Hashtable>)response.Parameters[1];
        // When the expected outer key is missing, ReadScale leaves the factor at its default of 0,
        // and that 0 is cached as well.
        ScaleFactorData parsed = ReadScale(properties);

        GameStaticState.RoomPropertyCache = properties;
        GameStaticState.SelectedScale = parsed.factor;

        // A new instance is returned rather than the parsed one, carrying the same factor.
        ScaleFactorData result = new ScaleFactorData();
        result.factor = GameStaticState.SelectedScale.Value;

        SetDone(true);
        SetProgress(1f);
        if (_onComplete != null)
            _onComplete(true);

        return result;
    }

    /// <summary>
    /// Both cache paths use this method: the answer's success handler gets the data directly,
    /// because no server response comes back through ParseResponse.
    /// </summary>
    void AnswerFromCache(ScaleFactorData data)
    {
        SetDone(true);
        SetProgress(1f);

        if (GetAnswer() != null && GetAnswer().succeed != null)
            GetAnswer().succeed(data);

        if (_onComplete != null)
            _onComplete(true);
    }

    ScaleFactorData ReadScale(Dictionary<string, Hashtable> properties)
    {
        ScaleFactorData data = new ScaleFactorData();
        if (properties.ContainsKey(ObfuscatedStrings.GetString(1517128140)))
        {
            data.factor = (float)Convert.ToDouble(
                properties[ObfuscatedStrings.GetString(1517128140)][ObfuscatedStrings.GetString(1517128131)]);
        }
        return data;
    }
}
