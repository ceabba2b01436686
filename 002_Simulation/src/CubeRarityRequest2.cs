/*
 * Loads per-cube rarity data keyed by cube id under operation code 79 and caches it in
 * GameStaticState.CubeRarityById. It also acts as a task: FinishTask marks it done, sets progress
 * to 1, and runs the callbacks added through AddCallback. Execute answers from the cache when it
 * is set and otherwise sends the request. ParseResponse fills the cache and finishes the task
 * before returning. Callers receive a read-only wrapper over the cached dictionary.
 */
using ExitGames.Client.Photon;
using Loot;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class CubeRarityRequest2 : ConnectionRequestBase<Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData>>, IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData>>, CubeRarityRequest
{
    private System.Action<bool> doneEvent;
    private float progress;
    private bool isComplete;

    public CubeRarityRequest2() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517128548), (byte)3)
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    private void AddCompletedHandler(System.Action<bool> value)
    {
        this.doneEvent += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    private void RemoveCompletedHandler(System.Action<bool> value)
    {
        this.doneEvent -= value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 79;
    }

    /// <summary>
    /// Stays 0 until the task finishes, then becomes 1; no values in between are ever set.
    /// </summary>
    public float GetProgress()
    {
        return this.progress;
    }

    private void SetProgress(float value)
    {
        this.progress = value;
    }

    public override void Execute()
    {
        if (GameStaticState.CubeRarityById == null)
        {
            base.Execute();
        }
        else
        {
            // The cached path checks the answer and its succeed callback for null before calling.
            // It then finishes the task, just as a parsed response does.
            if (this.GetAnswer() != null && this.GetAnswer().succeed != null)
            {
                this.GetAnswer().succeed(new Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData>(GameStaticState.CubeRarityById));
            }
            this.FinishTask();
        }
    }

    public bool isDone
    {
        get
        {
            return this.isComplete;
        }
    }

    private void SetDone(bool value)
    {
        this.isComplete = value;
    }

    public IAbstractTask AddCallback(System.Action<bool> value)
    {
        this.doneEvent = (System.Action<bool>)System.Delegate.Combine(this.doneEvent, value);
        return this;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = this.GetOperationCode()
        };
    }

    protected override Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData> ParseResponse(OperationResponse response)
    {
        var dictionary = new Dictionary<uint, CubeRarityData>();
        // Parameter 1 holds a dictionary from hex id strings to per-cube hashtables.
        var enumerator = ((Dictionary<string, Hashtable>)((Dictionary<byte, object>)response.Parameters)[(byte)1]).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                uint num;
                // Keys parse as hexadecimal, so "1A" gives 26. A key that is not hex throws here
                // with its own message, outside the per-entry handler.
                if (uint.TryParse(current.Key, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out num) == false)
                {
                    throw new System.Exception(ObfuscatedStrings.GetString(1517128521));
                }
                var hashtable = current.Value;
                // Any failure while reading an entry is replaced by one exception whose message
                // ends with the id. Such failures include an unknown rarity name, an unconvertible
                // field, or two keys such as "1A" and "01A" that parse to the same id.
                try
                {
                    var result = System.Convert.ToString(hashtable[(object)ObfuscatedStrings.GetString(1517128469)]);
                    CubeRarity rarity;
                    if (result.Equals(ObfuscatedStrings.GetString(1517128458)))
                    {
                        rarity = CubeRarity.Common;
                    }
                    else if (result.Equals(ObfuscatedStrings.GetString(1517128447)))
                    {
                        rarity = CubeRarity.Uncommon;
                    }
                    else if (result.Equals(ObfuscatedStrings.GetString(1517128430)))
                    {
                        rarity = CubeRarity.Rare;
                    }
                    else if (result.Equals(ObfuscatedStrings.GetString(1517128417)))
                    {
                        rarity = CubeRarity.Epic;
                    }
                    else if (result.Equals(ObfuscatedStrings.GetString(1517128404)))
                    {
                        rarity = CubeRarity.Legendary;
                    }
                    else
                    {
                        throw new System.Exception(ObfuscatedStrings.GetString(1517128388));
                    }
                    // The hashtable returns null for a missing key, and Convert turns null into 0
                    // or false, so absent numeric and flag fields do not fail.
                    var num2 = System.Convert.ToUInt32(hashtable[(object)ObfuscatedStrings.GetString(1517128341)]);
                    var num3 = System.Convert.ToUInt32(hashtable[(object)ObfuscatedStrings.GetString(1517128329)]);
                    var num4 = System.Convert.ToInt32(hashtable[(object)ObfuscatedStrings.GetString(1517128319)]);
                    var b = System.Convert.ToBoolean(hashtable[(object)ObfuscatedStrings.GetString(1517128307)]);
                    var b2 = System.Convert.ToBoolean(hashtable[(object)ObfuscatedStrings.GetString(1517128287)]);
                    var b3 = System.Convert.ToBoolean(hashtable[(object)ObfuscatedStrings.GetString(1517128265)]);
                    var mask = System.Convert.ToString(hashtable[(object)ObfuscatedStrings.GetString(1517128255)]);
                    var data = new CubeRarityData(mask, rarity, num2, num3, num4, b, b2, b3);
                    dictionary.Add(num, data);
                }
                catch
                {
                    throw new System.Exception(ObfuscatedStrings.GetString(1517128242) + num);
                }
            }
        }
        finally
        {
            enumerator.Dispose();
        }
        // The cache is set only after every entry has parsed, so a failed parse leaves it and
        // isDone as they were.
        GameStaticState.CubeRarityById = dictionary;
        this.FinishTask();
        return new Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData>(GameStaticState.CubeRarityById);
    }

    /// <summary>
    /// Only ever reports true. A failed parse never reaches this point, so callbacks do not run on
    /// failure.
    /// </summary>
    private void FinishTask()
    {
        this.SetDone(true);
        this.SetProgress(1f);
        if (this.doneEvent != null)
        {
            this.doneEvent(true);
        }
    }
}
