/*
 * A request with operation code 5 that produces three integers, taken from one of two static
 * caches before going to the server. Execute tries the nullable fields on
 * GameStaticState.ActiveProfile first, then one section of GameStaticState.RoomPropertyCache, and
 * only then calls base.Execute. ParseResponse fills both caches from parameter 1, so the next
 * Execute is answered locally. ResetStats empties both caches to force a fresh request. Each
 * success path marks the task done, sets progress to 1 and calls the Then callbacks with true.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class StatsRequest : ConnectionRequestBase<IntTriple>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IntTriple>, IStatsRequest
{
    private Action<bool> onComplete;

    private bool done;

    private float progress;

    public StatsRequest()
    : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127248), 3)
    {
    }

    public bool isDone
    {
        get
        {
            return done;
        }
    }

    private void SetIsDone(bool value)
    {
        done = value;
    }

    public float GetProgress()
    {
        return progress;
    }

    private void SetProgress(float value)
    {
        progress = value;
    }

    /// <summary>
    /// Callbacks add up across calls and nothing here removes them; returning this allows calls to
    /// be chained.
    /// </summary>
    public IAbstractTask Then(Action<bool> callback)
    {
        onComplete += callback;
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
        // Creating an empty profile here lets ParseResponse assign its fields with no null check.
        if (GameStaticState.ActiveProfile == null)
        {
            GameStaticState.ActiveProfile = new RateLimitState();
        }

        // Only minimumLevel is tested; ParseResponse and ResetStats always set and clear all three
        // fields together.
        if (GameStaticState.ActiveProfile.minimumLevel != null)
        {
            IntTriple cached = new IntTriple();
            cached.ackq = GameStaticState.ActiveProfile.minimumLevel.Value;
            cached.ackr = GameStaticState.ActiveProfile.maximumLevel.Value;
            cached.acks = GameStaticState.ActiveProfile.alwl.Value;
            SetIsDone(true);
            SetProgress(1f);
            // On both cache paths the answer's succeed callback is called directly here;
            // ParseResponse only returns the value.
            if (GetAnswer() != null)
            {
                Action<IntTriple> callback = GetAnswer().succeed;
                if (callback != null)
                {
                    callback(cached);
                }
            }

            if (onComplete != null)
            {
                onComplete(true);
            }

            return;
        }

        // The second cache is the raw response dictionary. It must hold the section key, and each
        // of that section's three entries must convert to Int32.
        if (GameStaticState.RoomPropertyCache != null && GameStaticState.RoomPropertyCache.ContainsKey(ObfuscatedStrings.GetString(1517127231)))
        {
            IntTriple fromCache = new IntTriple();
            fromCache.ackq = Convert.ToInt32(GameStaticState.RoomPropertyCache[ObfuscatedStrings.GetString(1517127231)][ObfuscatedStrings.GetString(1517127211)]);
            fromCache.ackr = Convert.ToInt32(GameStaticState.RoomPropertyCache[ObfuscatedStrings.GetString(1517127231)][ObfuscatedStrings.GetString(1517127192)]);
            fromCache.acks = Convert.ToInt32(GameStaticState.RoomPropertyCache[ObfuscatedStrings.GetString(1517127231)][ObfuscatedStrings.GetString(1517127171)]);
            SetIsDone(true);
            SetProgress(1f);
            if (GetAnswer() != null)
            {
                Action<IntTriple> callback = GetAnswer().succeed;
                if (callback != null)
                {
                    callback(fromCache);
                }
            }

            if (onComplete != null)
            {
                onComplete(true);
            }

            return;
        }

        base.Execute();
    }

    /// <summary>
    /// Clears both caches so the next Execute goes to the server; ActiveProfile must already exist,
    /// because it is dereferenced here.
    /// </summary>
    public void ResetStats()
    {
        GameStaticState.RoomPropertyCache          = null;
        GameStaticState.ActiveProfile.minimumLevel = null;
        GameStaticState.ActiveProfile.maximumLevel = null;
        GameStaticState.ActiveProfile.alwl         = null;
    }

    protected override IntTriple ParseResponse(OperationResponse response)
    {
        // The same parameter 1 dictionary is both parsed and kept as RoomPropertyCache.
        IntTriple parsed = ReadStats((Dictionary<string, Hashtable>)response.Parameters[(byte)1]);
        GameStaticState.RoomPropertyCache          = (Dictionary<string, Hashtable>)response.Parameters[(byte)1];
        GameStaticState.ActiveProfile.minimumLevel = parsed.ackq;
        GameStaticState.ActiveProfile.maximumLevel = parsed.ackr;
        GameStaticState.ActiveProfile.alwl         = parsed.acks;
        IntTriple result = new IntTriple();
        result.ackq = parsed.ackq;
        result.ackr = parsed.ackr;
        result.acks = parsed.acks;
        SetIsDone(true);
        SetProgress(1f);
        if (onComplete != null)
        {
            onComplete(true);
        }

        return result;
    }

    /// <summary>
    /// If the section key is missing, the result is all zeros. Those zeros are still stored in
    /// ActiveProfile, so later calls return zeros until ResetStats runs.
    /// </summary>
    private IntTriple ReadStats(Dictionary<string, Hashtable> data)
    {
        IntTriple stats = new IntTriple();
        if (data.ContainsKey(ObfuscatedStrings.GetString(1517127231)))
        {
            stats.ackq = Convert.ToInt32(data[ObfuscatedStrings.GetString(1517127231)][ObfuscatedStrings.GetString(1517127211)]);
            stats.ackr = Convert.ToInt32(data[ObfuscatedStrings.GetString(1517127231)][ObfuscatedStrings.GetString(1517127192)]);
            stats.acks = Convert.ToInt32(data[ObfuscatedStrings.GetString(1517127231)][ObfuscatedStrings.GetString(1517127171)]);
        }

        return stats;
    }
}
