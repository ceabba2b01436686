/*
 * A service request with operation code 39 that fetches ResultEntry records and caches them by
 * Description in SocialCache.resultCache. Execute answers from that cache when it is filled. If
 * the retrieved flag is set, Execute discards the cache and calls the server instead.
 * ParseResponse turns each response row into a ResultEntry, rebuilds the cache and returns the
 * array. isDone becomes true on a cache answer, on a parsed response and on an error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class ItemListRequest : ServiceOperationBase<ResultEntry[]>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ResultEntry[]>, IItemRequest
{
    private bool hasRetrieved;
    private bool done;

    public ItemListRequest()
    : base(ObfuscatedStrings.GetString(1517148947), ObfuscatedStrings.GetString(1517148909), 0)
    {
    }

    [SpecialName]
    public bool GetHasRetrieved()
    {
        return hasRetrieved;
    }

    [SpecialName]
    public void SetHasRetrieved(bool value)
    {
        hasRetrieved = value;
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

    [SpecialName]
    protected override byte GetOperationCode()
    {
        return 39;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest {OperationCode = GetOperationCode()};
    }

    public override void Execute()
    {
        if (GetHasRetrieved())
        {
            SocialCache.resultCache = null;
            base.Execute();
            return;
        }

        // On a cache hit the task is marked done, and the cached entries go to the answer's
        // succeed callback if both exist; no request is sent.
        if (SocialCache.resultCache != null)
        {
            SetIsDone(true);
            if (GetAnswer() != null)
            {
                Action<ResultEntry[]> callback = GetAnswer().succeed;
                if (callback != null)
                {
                    // The array is built from the dictionary's values, so its order follows the
                    // dictionary and not necessarily the server's row order.
                    callback(DictionaryCollectionExtensions.ToArray(SocialCache.resultCache.Values));
                }
            }

            return;
        }

        base.Execute();
    }

    protected override void OnError(Exception exception)
    {
        base.OnError(exception);
        SetIsDone(true);
    }

    protected override ResultEntry[] ParseResponse(OperationResponse response)
    {
        SetIsDone(true);
        // Parameter 42 holds one Hashtable per entry. Each row must contain all five keys with the
        // types cast here, or the cast throws.
        Hashtable[]   rows    = (Hashtable[])response.Parameters[(byte)42];
        int           index   = 0;
        ResultEntry[] entries = new ResultEntry[rows.Length];
        for (; index < rows.Length; index++)
        {
            Hashtable row           = rows[index];
            string    firstText     = (string)row[ObfuscatedStrings.GetString(1517147517)];
            string    secondText    = (string)row[ObfuscatedStrings.GetString(1517088897)];
            int       number        = (int)row[ObfuscatedStrings.GetString(1517147534)];
            bool      toggleEnabled = (bool)row[ObfuscatedStrings.GetString(1517074101)];
            int       toggleValue   = (int)row[ObfuscatedStrings.GetString(1517074050)];
            entries[index] = new ResultEntry(firstText, secondText, number,
                                             new FeatureToggle(toggleEnabled, toggleValue));
        }

        // The cache is replaced rather than merged. A repeated Description makes Add throw after
        // the array has been filled.
        SocialCache.resultCache = new Dictionary<string, ResultEntry>();
        foreach (ResultEntry entry in entries)
        {
            SocialCache.resultCache.Add(entry.Description, entry);
        }

        return entries;
    }
}
