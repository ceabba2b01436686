/*
 * Applies timed per-cell effect amounts to cube worlds and later takes them away. QueueStart and
 * QueueEnd add the hit amounts to the cells' start or end counters at once, then file the pooled
 * hit list under a unique float timestamp. ReleaseStart and ReleaseEnd subtract the amounts early
 * for an active player's shot. Tick subtracts anything older than four seconds on the injected
 * clock. Pooled effect objects cycle between the pool and the two dictionaries, so a key's amounts
 * are reversed before its object goes back to the pool.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Ticker;
using Utility;

internal sealed class TimedEffectTicker : ITickable
{
    [Inject]
    public TargetHandlerRegistry Registry
    {
        private get { return _registry; }
        set { _registry = value; }
    }

    [Inject]
    public TargetingService Validator
    {
        private get { return _validator; }
        set { _validator = value; }
    }

    [Inject]
    public TargetLinkIndex Mapper
    {
        private get { return _mapper; }
        set { _mapper = value; }
    }

    [Inject]
    public FrameTimer Clock
    {
        private get { return _clock; }
        set { _clock = value; }
    }

    public void QueueStart(ShotMessage message, TargetType targetType)
    {
        // Empty hit lists are not queued. A timestamp already in use is advanced until it is free;
        // if advancing stops changing the value, the loop gives up and the new effect replaces the
        // entry at that key.
        if (message.hitList.Count > 0)
        {
            float timestamp = message.GetTimestamp();
            while (_startEffects.ContainsKey(message.GetTimestamp()))
            {
                message.AdvanceTimestamp();
                if (timestamp == message.GetTimestamp())
                {
                    break;
                }
                timestamp = message.GetTimestamp();
            }

            // Initialize appends to a list that Rent has just cleared.
            _startEffects[message.GetTimestamp()] = _pool.Rent().Initialize(targetType, message.hitList);
            ApplyStart(_startEffects[message.GetTimestamp()].Modifiers, targetType, true);
        }
    }

    /// <summary>
    /// Only chunks with solid tiles contribute. The effect is applied and stored even with no
    /// tiles, so it still occupies a key until release or expiry.
    /// </summary>
    public void QueueStart(EffectSource source, TargetType targetType)
    {
        float timestamp = source.timestamp;
        while (_startEffects.ContainsKey(source.timestamp))
        {
            source.AdvanceTimestamp();
            if (timestamp == source.timestamp)
            {
                break;
            }
            timestamp = source.timestamp;
        }

        PooledEffect effect = _pool.Rent();
        effect.Target = targetType;
        for (int i = 0; i < source.GetChunks().Count; i++)
        {
            VoxelChunkData chunk = source.GetChunks()[i];
            if (chunk.SolidTiles != null && chunk.SolidTiles.Count > 0)
            {
                effect.Modifiers.AddRange(chunk.SolidTiles);
            }
        }

        ApplyStart(effect.Modifiers, targetType, true);
        _startEffects[timestamp] = effect;
    }

    /// <summary>
    /// A null or empty hit list still stores an effect with no hits under a fresh key.
    /// </summary>
    public void QueueEnd(EffectEndEvent endEvent, TargetType targetType)
    {
        float timestamp = endEvent.timestamp;
        while (_endEffects.ContainsKey(endEvent.timestamp))
        {
            endEvent.AdvanceTimestamp();
            if (timestamp == endEvent.timestamp)
            {
                break;
            }
            timestamp = endEvent.timestamp;
        }

        PooledEffect effect = _pool.Rent();
        effect.Target = targetType;
        if (endEvent.hitList != null && endEvent.hitList.Count > 0)
        {
            effect.Modifiers.AddRange(endEvent.hitList);
        }

        ApplyEnd(effect.Modifiers, targetType, true);
        _endEffects[timestamp] = effect;
    }

    /// <summary>
    /// Mirrors the EffectSource overload of QueueStart but reads each chunk's transparent tiles and
    /// writes the end counters.
    /// </summary>
    public void QueueEnd(EffectSource source, TargetType targetType)
    {
        float timestamp = source.timestamp;
        while (_endEffects.ContainsKey(source.timestamp))
        {
            source.AdvanceTimestamp();
            if (timestamp == source.timestamp)
            {
                break;
            }
            timestamp = source.timestamp;
        }

        PooledEffect effect = _pool.Rent();
        effect.Target = targetType;
        for (int i = 0; i < source.GetChunks().Count; i++)
        {
            VoxelChunkData chunk = source.GetChunks()[i];
            if (chunk.TransparentTiles != null && chunk.TransparentTiles.Count > 0)
            {
                effect.Modifiers.AddRange(chunk.TransparentTiles);
            }
        }

        ApplyEnd(effect.Modifiers, targetType, true);
        _endEffects[timestamp] = effect;
    }

    /// <summary>
    /// Nothing happens unless the shooter maps to a player target that is currently active;
    /// otherwise the entry is left for Tick to expire. The lookup uses the message's current
    /// timestamp, which must equal the key stored by QueueStart; a miss logs a warning and changes
    /// nothing.
    /// </summary>
    public void ReleaseStart(ShotMessage message, TargetType targetType)
    {
        if (Mapper.HasLink(TargetType.Player, message.shooterId))
        {
            int targetId = Mapper.GetValue(TargetType.Player, message.shooterId);
            if (Validator.IsActive(TargetType.Player, targetId))
            {
                if (_startEffects.ContainsKey(message.GetTimestamp()))
                {
                    ApplyStart(_startEffects[message.GetTimestamp()].Modifiers, targetType, false);
                    _pool.Return(_startEffects[message.GetTimestamp()]);
                    _startEffects.Remove(message.GetTimestamp());
                }
                else
                {
                    Console.LogWarning(ObfuscatedStrings.GetString(1517145498));
                }
            }
        }
    }

    public void ReleaseEnd(EffectEndEvent endEvent, TargetType targetType)
    {
        if (Mapper.HasLink(TargetType.Player, endEvent.shooterId))
        {
            int targetId = Mapper.GetValue(TargetType.Player, endEvent.shooterId);
            if (Validator.IsActive(TargetType.Player, targetId))
            {
                if (_endEffects.ContainsKey(endEvent.timestamp))
                {
                    ApplyEnd(_endEffects[endEvent.timestamp].Modifiers, targetType, false);
                    _pool.Return(_endEffects[endEvent.timestamp]);
                    _endEffects.Remove(endEvent.timestamp);
                }
                else
                {
                    Console.LogWarning(ObfuscatedStrings.GetString(1517145459));
                }
            }
        }
    }

    /// <summary>
    /// Consecutive hits on the same target reuse the last fetched cube world, so hit lists grouped
    /// by target need fewer registry lookups. The null check forces a lookup for the first hit even
    /// when its target id is 0. Unregistered targets are skipped, and add false subtracts exactly
    /// what add true added.
    /// </summary>
    void ApplyStart(FasterList<HitTarget> modifiers, TargetType targetType, bool add)
    {
        int currentTargetId = 0;
        CubeWorld cubeWorld = null;
        for (int i = 0; i < modifiers.Count; i++)
        {
            HitTarget hit = modifiers[i];
            if (Registry.IsRegistered(targetType, hit.targetId))
            {
                if (cubeWorld == null || currentTargetId != hit.targetId)
                {
                    currentTargetId = hit.targetId;
                    cubeWorld = Registry.Get(targetType, currentTargetId);
                }

                CubeCell cell = cubeWorld.GetCubeEntry(hit.cellIndex);
                if (add)
                {
                    cell.GetEffectState().startEffects += hit.amount;
                }
                else
                {
                    cell.GetEffectState().startEffects -= hit.amount;
                }
            }
        }
    }

    void ApplyEnd(FasterList<HitTarget> modifiers, TargetType targetType, bool add)
    {
        int currentTargetId = 0;
        CubeWorld cubeWorld = null;
        for (int i = 0; i < modifiers.Count; i++)
        {
            HitTarget hit = modifiers[i];
            if (Registry.IsRegistered(targetType, hit.targetId))
            {
                if (cubeWorld == null || currentTargetId != hit.targetId)
                {
                    currentTargetId = hit.targetId;
                    cubeWorld = Registry.Get(targetType, currentTargetId);
                }

                // Unlike ApplyStart, a registered target whose cube world comes back null is
                // skipped here.
                if (cubeWorld != null)
                {
                    CubeCell cell = cubeWorld.GetCubeEntry(hit.cellIndex);
                    if (add)
                    {
                        cell.GetEffectState().endEffects += hit.amount;
                    }
                    else
                    {
                        cell.GetEffectState().endEffects -= hit.amount;
                    }
                }
            }
        }
    }

    public void Tick(float deltaSec)
    {
        // Expired keys are collected first because a Dictionary cannot be changed while it is
        // being enumerated. With a key of 10.0 and a lifetime of 4, the entry expires on the first
        // tick where the clock reads more than 14.0.
        _expiredKeys.Clear();

        foreach (KeyValuePair<float, PooledEffect> entry in _startEffects)
        {
            if (entry.Key + EffectLifetime < Clock.GetElapsedSeconds())
            {
                _expiredKeys.Add(entry.Key);
                ApplyStart(entry.Value.Modifiers, entry.Value.Target, false);
            }
        }

        foreach (KeyValuePair<float, PooledEffect> entry in _endEffects)
        {
            if (entry.Key + EffectLifetime < Clock.GetElapsedSeconds())
            {
                _expiredKeys.Add(entry.Key);
                ApplyEnd(entry.Value.Modifiers, entry.Value.Target, false);
            }
        }

        // Only after the amounts are reversed above are the effect objects returned to the pool
        // and their keys removed.
        for (int i = 0; i < _expiredKeys.Count; i++)
        {
            float key = _expiredKeys[i];
            if (_startEffects.ContainsKey(key))
            {
                _pool.Return(_startEffects[key]);
            }
            if (_endEffects.ContainsKey(key))
            {
                _pool.Return(_endEffects[key]);
            }
            _startEffects.Remove(key);
            _endEffects.Remove(key);
        }
    }

    /// <summary>
    /// One queued effect: the target type used to look up cube worlds, and the hit list whose
    /// amounts were applied.
    /// </summary>
    sealed class PooledEffect
    {
        public TargetType Target;
        public FasterList<HitTarget> Modifiers = new FasterList<HitTarget>(32);

        public PooledEffect Initialize(TargetType targetType, ICollection<HitTarget> modifiers)
        {
            Target = targetType;
            Modifiers.AddRange(modifiers);
            return this;
        }
    }

    /// <summary>
    /// Stack-based pool that starts with 20 effects and adds 10 more whenever it runs dry. Rent
    /// clears the hit list and Return does not, so a returned effect keeps its hits until it is
    /// rented again.
    /// </summary>
    sealed class EffectPool
    {
        public EffectPool()
        {
            Fill(20);
        }

        public PooledEffect Rent()
        {
            if (_effects.Count == 0)
            {
                Fill(10);
            }

            PooledEffect effect = _effects.Pop();
            effect.Modifiers.Clear();
            return effect;
        }

        public void Return(PooledEffect effect)
        {
            _effects.Push(effect);
        }

        void Fill(int count)
        {
            for (int i = 0; i < count; i++)
            {
                _effects.Push(new PooledEffect());
            }
        }

        readonly Stack<PooledEffect> _effects = new Stack<PooledEffect>();
    }

    const float EffectLifetime = 4f;

    /// <summary>
    /// Keyed by timestamp; the queue methods keep keys unique by advancing colliding timestamps.
    /// </summary>
    readonly Dictionary<float, PooledEffect> _startEffects = new Dictionary<float, PooledEffect>();
    readonly Dictionary<float, PooledEffect> _endEffects = new Dictionary<float, PooledEffect>();
    /// <summary>
    /// Cleared at the start of each Tick and refilled with that tick's expired keys.
    /// </summary>
    readonly FasterList<float> _expiredKeys = new FasterList<float>();
    readonly EffectPool _pool = new EffectPool();
    TargetHandlerRegistry _registry;
    TargetingService _validator;
    TargetLinkIndex _mapper;
    FrameTimer _clock;
}
