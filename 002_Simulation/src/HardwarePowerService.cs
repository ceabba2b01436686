/*
 * Keeps health records for targets and passes along a couple of service results.
 * TargetHealthTracker stores a Current/Max/Reset record per target type and index. Records are
 * created when steps start or rewards are granted, lowered by shot events that sum each hit
 * block's lny, raised by block-restore events, and reset when a slot is skipped or a reward
 * claimed. Every change is announced through one of four listener delegates. The tracker
 * subscribes to its injected event sources in OnDependenciesInjected and unsubscribes the same
 * handlers in OnFrameworkDestroyed. CatalogRequest copies an injected dictionary into
 * SessionCache, and RoomJoinRequest builds a Photon operation carrying an injected room name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation;
using Simulation.Hardware.Weapons;
using UnityEngine;
using ProtoBuf;

/// <summary>
/// Inject must run before Execute; otherwise Execute writes null into the shared
/// SessionCache.CubeDefinitions, replacing whatever it held.
/// </summary>
internal sealed class CatalogRequest : Svelto.ServiceLayer.IServiceRequest
    , Svelto.ServiceLayer.IServiceRequest<Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle>>
    , coi
{
    private Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle> definitions;
    
    public void Inject(Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle> value)
    {
        definitions = value;
    }

    public void Execute()
    {
        SessionCache.CubeDefinitions = definitions;
    }
}

internal sealed class TargetHealthTracker : Svelto.Context.IWaitForFrameworkDestruction
    , IInjectionListener
{
    /// <summary>
    /// Set once OnShotFired has zeroed a Player entry, so a later visible-and-locked state neither
    /// zeroes nor announces again; only OnSlotSkipped clears it.
    /// </summary>
    private bool healthDepleted;
    /// <summary>
    /// The outer key is the target type. The inner key is the index carried by each event: slot id,
    /// secondaryIndex, or ShotRequest.damage. All lookups use the indexer, so an event for a type
    /// or index never registered throws KeyNotFoundException.
    /// </summary>
    private Dictionary<TargetType, Dictionary<int, HealthEntry>> healthByTarget;
    private System.Action<int, int, int, TargetType> onHealthChanged;
    private System.Action<int, int> onMaxHealthSet;
    private System.Action<TargetType, int, int, float> onHealthRatioChanged;
    private System.Action<ShotRequest, int> onTargetRegistered;
    private TargetHandlerRegistry weaponRegistry;
    private TargetingService configService;
    private TutorialEventHub changeEvents;
    private MachineEventRelay playerEvents;
    private CubeDestructionNotifier damageEvents;
    
    public TargetHealthTracker()
    {
        healthByTarget = new Dictionary<TargetType, Dictionary<int, HealthEntry>>(new TargetTypeComparer());
        // Each delegate starts as an empty lambda, so it can be invoked without a null check, and
        // removing every added listener falls back to this no-op.
        onHealthChanged = (primary, index, amount, type) => { };
        onMaxHealthSet = (index, max) => { };
        onHealthRatioChanged = (type, index, amount, ratio) => { };
        onTargetRegistered = (request, health) => { };
    }

    /// <summary>
    /// Synchronized locks on the instance for each add and remove, so two concurrent subscribers
    /// cannot lose one another's combine; invoking the delegates is not locked.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddHealthChangedListener(System.Action<int, int, int, TargetType> listener)
    {
        onHealthChanged = (System.Action<int, int, int, TargetType>)System.Delegate.Combine(onHealthChanged, listener);
    }
   
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveHealthChangedListener(System.Action<int, int, int, TargetType> listener)
    {
        onHealthChanged = (System.Action<int, int, int, TargetType>)System.Delegate.Remove(onHealthChanged, listener);
    }
   
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMaxHealthListener(System.Action<int, int> listener)
    {
        onMaxHealthSet = (System.Action<int, int>)System.Delegate.Combine(onMaxHealthSet, listener);
    }
   
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMaxHealthListener(System.Action<int, int> listener)
    {
        onMaxHealthSet = (System.Action<int, int>)System.Delegate.Remove(onMaxHealthSet, listener);
    }
   
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddHealthRatioListener(System.Action<TargetType, int, int, float> listener)
    {
        onHealthRatioChanged = (System.Action<TargetType, int, int, float>)System.Delegate.Combine(onHealthRatioChanged, listener);
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveHealthRatioListener(System.Action<TargetType, int, int, float> listener)
    {
        onHealthRatioChanged = (System.Action<TargetType, int, int, float>)System.Delegate.Remove(onHealthRatioChanged, listener);
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTargetRegisteredListener(System.Action<ShotRequest, int> listener)
    {
        onTargetRegistered = (System.Action<ShotRequest, int>)System.Delegate.Combine(onTargetRegistered, listener);
    }
   
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTargetRegisteredListener(System.Action<ShotRequest, int> listener)
    {
        onTargetRegistered = (System.Action<ShotRequest, int>)System.Delegate.Remove(onTargetRegistered, listener);
    }

    [Svelto.IoC.Inject]
    internal TargetHandlerRegistry WeaponRegistry
    {
        private get
        {
            return weaponRegistry;
        }
        
        set
        {
            weaponRegistry = value;
        }
    }
    [Svelto.IoC.Inject]
    internal TargetingService ConfigService
    {
        private get
        {
            return configService;
        }
        
        set
        {
            configService = value;
        }
    }
    [Svelto.IoC.Inject]
    internal TutorialEventHub ChangeEvents
    {
        private get
        {
            return changeEvents;
        }
        
        set
        {
            changeEvents = value;
        }
    }
    [Svelto.IoC.Inject]
    internal MachineEventRelay PlayerEvents
    {
        private get
        {
            return playerEvents;
        }
        
        set
        {
            playerEvents = value;
        }
    }
    [Svelto.IoC.Inject]
    internal CubeDestructionNotifier DamageEvents
    {
        private get
        {
            return damageEvents;
        }
        
        set
        {
            damageEvents = value;
        }
    }
    
    /// <summary>
    /// Dereferences all five injected properties, so injection must be complete before this runs.
    /// Each subscription here has a matching removal in OnFrameworkDestroyed.
    /// </summary>
    public void OnDependenciesInjected()
    {
        PlayerEvents.AddOnShotFired(OnShotFired);
        DamageEvents.ajfs(OnBlocksRestored);
        DamageEvents.ajfu(OnBlocksRestored);
        ChangeEvents.AddStepStartedListener(OnSlotStarted);
        ChangeEvents.AddStepSkippedListener(OnSlotSkipped);
        ChangeEvents.AddRewardGrantedListener(OnRewardGranted);
        ChangeEvents.AddRewardClaimedListener(OnRewardClaimed);
        PlayerEvents.AddOnShotResolved(OnShotResolved);
    }

    private void OnShotFired(WeaponTargetState state)
    {
        bool destroyed;
        int index;
        int damage;
        int previous;
        Dictionary<int, HealthEntry> entries;
        // Visible and locked together take the depletion path: the Player entry at secondaryIndex
        // is zeroed and listeners receive minus its previous value, e.g. Current 80 is reported as
        // -80.
        destroyed = state.isVisible && state.isLocked;
        if (destroyed)
        {
            if (!healthDepleted)
            {
                TargetType type;
                type = TargetType.Player;
                entries = healthByTarget[type];
                index = state.secondaryIndex;
                previous = entries[index].Current;
                entries[index].Current = 0;
                onHealthChanged(state.primaryIndex, state.secondaryIndex, -previous, type);
                healthDepleted = true;
            }
        }
        else
        {
            int i;
            damage = 0;
            // Both loops sum lny over a hit list into damage; the loop bodies are empty because
            // d_add runs in the iterator clause.
            for (i = 0; i < state.primaryHits.Count; d_add(ref damage, state.primaryHits[i].lny), i = i + 1)
            {
            }

            for (i = 0; i < state.secondaryHits.Count; d_add(ref damage, state.secondaryHits[i].lny), i = i + 1)
            {
            }

            // Current is reduced with no lower bound, so it can go below zero.
            healthByTarget[state.targetType][state.secondaryIndex].Current = healthByTarget[state.targetType][state.secondaryIndex].Current - damage;
            onHealthChanged(state.primaryIndex, state.secondaryIndex, -damage, state.targetType);
        }
    }

    private static void d_add(ref int total, int amount)
    {
        total = total + amount;
    }

    /// <summary>
    /// Returns both Current and Max to Reset, which also drops any raised FusionTower Max, and
    /// reports Reset as a fresh registration. The inner key is request.damage, the same key
    /// OnRewardGranted uses.
    /// </summary>
    private void OnRewardClaimed(ShotRequest request)
    {
        HealthEntry entry;
        entry = healthByTarget[request.target][request.damage];
        entry.Current = entry.Reset;
        entry.Max = entry.Reset;
        onTargetRegistered(request, entry.Reset);
    }

    private void OnShotResolved(WeaponTargetState state)
    {
        ApplyDamage(state.targetType, state.secondaryIndex, state.primaryHits, state.secondaryHits);
    }

    /// <summary>
    /// Unlike OnShotFired, this reports to onHealthRatioChanged. The ratio is the negative fraction
    /// of Max lost, so damage 20 on Max 200 gives -0.1. A Max of 0 makes the float division give
    /// -Infinity, or NaN when damage is also 0.
    /// </summary>
    private void ApplyDamage(TargetType targetType, int index, Svelto.DataStructures.FasterList<Block> primaryHits, Svelto.DataStructures.FasterList<Block> secondaryHits)
    {
        int damage;
        HealthEntry entry;
        float ratio;
        damage = 0;
        for (int i = 0; i < primaryHits.Count; i = i + 1)
        {
            damage = damage + primaryHits[i].lny;
        }

        for (int i = 0; i < secondaryHits.Count; i = i + 1)
        {
            damage = damage + secondaryHits[i].lny;
        }

        entry = healthByTarget[targetType][index];
        entry.Current = entry.Current - damage;
        ratio = ((float)(-damage))/((float)entry.Max);
        onHealthRatioChanged(targetType, index, -damage, ratio);
    }

    private void OnRewardGranted(ShotRequest request)
    {
        int health;
        HealthEntry entry;
        int max;
        int reset;
        // Requests for TargetType.None are ignored; any other type gets its inner dictionary on
        // first use.
        if (request.target != TargetType.None)
        {
            if (!healthByTarget.ContainsKey(request.target))
            {
                healthByTarget.Add(request.target, new Dictionary<int, HealthEntry>());
            }

            // Base health is part count times tuning.count. Take a FusionTower with 10 parts,
            // count 5, multiplier 1.5 and scale 2: health is 50 and reset is 75. Max is 75 when
            // range is set, or 100 when range is -1. Current starts at max, so a tower can begin
            // above its Reset value.
            health = request.owner.Parts.Count * request.tuning.count;
            max = health;
            reset = health;
            if (request.target == TargetType.FusionTower)
            {
                reset = Mathf.CeilToInt((float)health * request.tuning.multiplier);
                max = ((request.range != -1) ? reset : Mathf.CeilToInt((float)health * request.tuning.scale));
            }

            entry = new HealthEntry();
            entry.Current = max;
            entry.Max = max;
            entry.Reset = reset;
            // Indexer assignment replaces an earlier entry at the same key instead of throwing.
            healthByTarget[request.target][request.damage] = entry;
            onTargetRegistered(request, reset);
        }
    }

    public float GetHealthRatio(TargetType targetType, int index)
    {
        HealthEntry entry;
        entry = healthByTarget[targetType][index];
        // Current over Max, e.g. 150/200 gives 0.75; a negative Current gives a negative ratio.
        return (float)entry.Current / (float)entry.Max;
    }
   
    public bool IsFullHealth(TargetType targetType, int index)
    {
        HealthEntry entry;
        entry = healthByTarget[targetType][index];
        return entry.Current == entry.Max;
    }

    public void RestoreFullHealth(TargetType targetType, int index)
    {
        HealthEntry entry;
        int restored;
        entry = healthByTarget[targetType][index];
        // The gap to Max is reported as a positive change, with index passed as both the primary
        // and secondary index.
        restored = entry.Max - entry.Current;
        entry.Current = entry.Max;
        onHealthChanged(index, index, restored, targetType);
    }

    public float GetMissingHealth(TargetType targetType, int index)
    {
        HealthEntry entry;
        entry = healthByTarget[targetType][index];
        // Computed in ints and only then widened to float.
        return (float)(entry.Max - entry.Current);
    }

    private void OnBlocksRestored(int primaryIndex, int index, Svelto.DataStructures.FasterList<Block> blocks, TargetType targetType)
    {
        int i;
        int restored;
        restored = 0;
        for (i = 0; i < blocks.Count; i = i + 1)
        {
            // Sums lnx over the restored blocks and adds it to Current with no upper bound at Max.
            restored = restored + blocks[i].lnx;
        }

        healthByTarget[targetType][index].Current = healthByTarget[targetType][index].Current + restored;
        onHealthChanged(primaryIndex, index, restored, targetType);
    }

    /// <summary>
    /// Resets the Player entry for slot.id to its Reset value. It clears healthDepleted so that the
    /// depletion path in OnShotFired can fire again.
    /// </summary>
    private void OnSlotSkipped(SlotData slot)
    {
        HealthEntry entry;
        entry = healthByTarget[TargetType.Player][slot.id];
        entry.Current = entry.Reset;
        entry.Max = entry.Reset;
        onMaxHealthSet(slot.id, entry.Reset);
        healthDepleted = false;
    }

    /// <summary>
    /// Player health for a slot is the sum of lnq over the active blocks of the world that
    /// WeaponRegistry returns for the slot icon's LastWeaponIndex. For example, blocks with lnq 10,
    /// 20 and 5 give 35 for Current, Max and Reset. Any existing entry for slot.id is replaced.
    /// </summary>
    private void OnSlotStarted(SlotData slot)
    {
        Dictionary<int, HealthEntry> entries;
        TargetType type;
        int total;
        HealthEntry entry;
        CubeWorld world;
        HashSet<Block> blocks;
        Block block;
        type = TargetType.Player;
        if (!healthByTarget.ContainsKey(type))
        {
            healthByTarget.Add(type, new Dictionary<int, HealthEntry>());
        }

        total = 0;
        world = WeaponRegistry.Get(TargetType.Player, slot.icon.LastWeaponIndex);
        blocks = world.GetActiveBlocks();
        using (HashSet<Block>.Enumerator enumerator = blocks.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                block = enumerator.Current;
                total = total + block.lnq;
            }
        }

        entries = healthByTarget[TargetType.Player];
        entry = new HealthEntry();
        entry.Current = total;
        entry.Max = total;
        entry.Reset = total;
        entries[slot.id] = entry;
        onMaxHealthSet(slot.id, total);
    }

    /// <summary>
    /// Must mirror OnDependenciesInjected, because a handler left subscribed keeps this tracker
    /// reachable from the event sources.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        PlayerEvents.RemoveOnShotFired(OnShotFired);
        DamageEvents.ajft(OnBlocksRestored);
        DamageEvents.ajfv(OnBlocksRestored);
        ChangeEvents.RemoveStepStartedListener(OnSlotStarted);
        ChangeEvents.RemoveStepSkippedListener(OnSlotSkipped);
        ChangeEvents.RemoveRewardGrantedListener(OnRewardGranted);
        ChangeEvents.RemoveRewardClaimedListener(OnRewardClaimed);
        PlayerEvents.RemoveOnShotResolved(OnShotResolved);
    }
    
    /// <summary>
    /// A reference type, so changing an entry fetched from healthByTarget updates the stored record
    /// in place. Reset is the value Current and Max return to on a claim or a skip.
    /// </summary>
    private sealed class HealthEntry
    {
        public int Current;
        public int Max;
        public int Reset;
    }
}

/// <summary>
/// Sends operation code 52 with the room name under parameter key 1. Inject must set the name
/// before BuildOperationRequest, or the parameter is null.
/// </summary>
internal sealed class RoomJoinRequest : SocialRequestBase
    , Svelto.ServiceLayer.IServiceRequest
    , Svelto.ServiceLayer.IAnswerOnComplete
    , Svelto.ServiceLayer.IServiceRequest<string>
    , dhl
{
    private string roomName;
    
    public RoomJoinRequest() : base(ObfuscatedStrings.GetString(1517151069), ObfuscatedStrings.GetString(1517151036), 0)
    {
    }
    
    protected override byte GetOperationCode()
    {
        return 52;
    }
    
    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
    {
        ExitGames.Client.Photon.OperationRequest request;
        request = new ExitGames.Client.Photon.OperationRequest();
        request.Parameters = new Dictionary<byte, object>(){ {(byte)1, roomName} };
        request.OperationCode = GetOperationCode();
        return request;
    }
    
    public void Inject(string value)
    {
        roomName = value;
    }
}
