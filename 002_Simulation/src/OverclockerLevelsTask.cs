/*
 * Fetches overclocker level data from the server and caches it in GameStaticState. Execute serves
 * the cached dictionary when one exists, calling the answer's succeed callback directly. Otherwise
 * it falls back to the base request path, which uses BuildOperationRequest (operation code 53,
 * empty parameters) and ParseResponse. ParseResponse builds one OverclockerLevelData per level
 * entry and stores the result in the static cache. Both paths end in sourceLoaded, which sets
 * isDone and progress 1 and runs the callbacks registered through AddCompletionCallback.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Tasks;

#pragma warning disable 0649

sealed class OverclockerLevelsTask : ConnectionRequestBase<ReadOnlyDictionary<uint, OverclockerLevelData>>, IServiceRequest,
    IAbstractTask, ITask, IAnswerOnComplete<ReadOnlyDictionary<uint, OverclockerLevelData>>, GetOverclockerLevelsRequest
{
    public OverclockerLevelsTask() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517154738), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 53;
    }

    // operation data
    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            Parameters  = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode(),
        };
    }

    // data from GS
    protected override ReadOnlyDictionary<uint, OverclockerLevelData> ParseResponse(OperationResponse operationResponse)
    {
        var ret = new Dictionary<uint, OverclockerLevelData>();

        Hashtable table;

        // The indexer and the cast throw if parameter key 1 is missing or holds a value of another
        // type.
        var events = (Dictionary<string, Hashtable>)operationResponse.Parameters[1];
        foreach (var item in events)
        {
            // Each entry is one level: its key is the level number as text, and its value is a
            // hashtable of named numeric fields.
            table = item.Value;
            
            // Convert.ToUInt32 throws FormatException on non-numeric text and OverflowException on
            // negative or too-large numbers. For example, "3" becomes 3u.
            var level        = Convert.ToUInt32(item.Key);
            // Values pass through Convert, so any boxed numeric type the server sends is accepted
            // and widened or narrowed to uint or float.
            var maxOverclock = Convert.ToUInt32(table[ObfuscatedStrings.GetString(1517154707)]);
            var stat1        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154677)]);
            var stat2        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154663)]);
            var stat3        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154642)]);
            var stat4        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517131687)]);
            var stat5        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154627)]);
            var stat6        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154600)]);
            var stat7        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154587)]);
            var stat8        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154570)]);
            var stat9        = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154547)]);
            var stat10       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154520)]);
            var stat11       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154495)]);
            var stat12       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154464)]);
            var stat13       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154444)]);
            var stat14       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154419)]);
            var stat15       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154388)]);
            var stat16       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154371)]);
            var stat17       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154351)]);
            var stat18       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517154326)]);
            var stat19       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155327)]);
            var stat20       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155301)]);
            var stat21       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155281)]);
            var stat22       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155257)]);
            var stat23       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155242)]);
            var stat24       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155227)]);
            var stat25       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155205)]);
            var stat26       = Convert.ToSingle(table[ObfuscatedStrings.GetString(1517155185)]);

            // Argument order must match the OverclockerLevelData constructor: max overclock first,
            // then the 26 stats in key order.
            OverclockerLevelData levelData = new OverclockerLevelData(maxOverclock, stat1, stat2, stat3, stat4,
                                                                      stat5, stat6, stat7, stat8, stat9, stat10,
                                                                      stat11, stat12, stat13, stat14, stat15,
                                                                      stat16, stat17, stat18, stat19, stat20,
                                                                      stat21, stat22, stat23, stat24, stat25,
                                                                      stat26);
            // Add throws on a duplicate level. The keys "1" and "01" both parse to 1 and would
            // collide.
            ret.Add(level, levelData);
        }

        // Once set, later Execute calls find this cache and take the short path without a request.
        GameStaticState.OverclockerLevels = ret;
        // Completion callbacks run here, before the parsed value is returned to the base class.
        sourceLoaded();

        return new ReadOnlyDictionary<uint, OverclockerLevelData>(ret);
    }

    public override void Execute()
    {
        // A non-null cache short-circuits the request entirely, so the data is never refreshed
        // from this task.
        if (GameStaticState.OverclockerLevels != null)
        {
            // The succeed callback is optional. With no answer or no callback, notification is
            // skipped but the task still completes.
            if (GetAnswer() != null && GetAnswer().succeed != null)
                GetAnswer().succeed(new ReadOnlyDictionary<uint, OverclockerLevelData>(GameStaticState.OverclockerLevels));
            sourceLoaded();
        }
        else // do the loading stuff
            base.Execute();
    }

    void sourceLoaded()
    {
        // Shared by the cached and parsed paths. Callbacks always receive true here.
        _done = true;
        _progress = 1f;

        if (_onDone != null)
            _onDone(true);
    }

    public bool isDone { get { return _done; } }
    public float GetProgress() { return _progress; }

    /// <summary>
    /// Callbacks accumulate through delegate combination. One added after sourceLoaded has run is
    /// not called for that completion, so register before Execute.
    /// </summary>
    public IAbstractTask AddCompletionCallback(Action<bool> callback)
    {
        _onDone += callback;

        return this;
    }

    System.Action<bool> _onDone;
    bool _done;
    float _progress;
}
