/*
 * Relays seven kinds of tutorial events to subscribers: each has a delegate field, a pair of add
 * and remove methods that lock on this instance, and a Raise method that calls the delegate
 * directly. Every delegate is seeded with an empty handler in the constructor, so raising with no
 * subscribers does nothing instead of failing. RaiseStepCompleted is the only raise that builds
 * its argument, a new MachineRemovedData from the step id and name plus the three injected
 * services; the others pass their arguments through unchanged.
 */
using System;
using Fabric;
using Svelto.IoC;
using Svelto.Observer.Experimental;
using Svelto.Observer.IntraNamespace;
using UnityEngine;

internal sealed class TutorialEventHub
{
    /// <summary>
    /// Never null while only the add and remove methods here change it, since the seed handler
    /// stays in the chain.
    /// </summary>
    private System.Action<SlotData> _stepStarted;

    private System.Action<MachineRemovedData> _stepCompleted;

    private System.Action<SlotData> _stepSkipped;

    private System.Action<int, int> _progressChanged;

    private System.Action<int> _tierChanged;

    private System.Action<ShotRequest> _rewardGranted;

    private System.Action<ShotRequest> _rewardClaimed;

    /// <summary>
    /// The three injected services are read only by RaiseStepCompleted; before injection it passes
    /// null for each.
    /// </summary>
    private ActiveTargetChecker _stepStore;

    private TargetHandlerRegistry _rewardStore;

    private TargetRegistry _stepBuilder;

    /// <summary>
    /// Created on the first construction and then shared by every instance; the other five seeds
    /// are lambdas written inline.
    /// </summary>
    private static System.Action<MachineRemovedData> _noOpStepCompleted;

    private static System.Action<SlotData> _noOpStepSkipped;

    public TutorialEventHub()
    {
        _stepStarted = new System.Action<SlotData>((SlotData slot) => {
            return;
        });
        if (_noOpStepCompleted == null) {
            _noOpStepCompleted = new System.Action<MachineRemovedData>(NoOpStepCompleted);
        }
        _stepCompleted = _noOpStepCompleted;
        if (_noOpStepSkipped == null) {
            _noOpStepSkipped = new System.Action<SlotData>(NoOpStepSkipped);
        }
        _stepSkipped = _noOpStepSkipped;
        // Receives the current value and the total as two separate ints, passed through unchanged
        // by RaiseProgressChanged.
        _progressChanged = new System.Action<int, int>((int current, int total) => {
            return;
        });
        _tierChanged = new System.Action<int>((int tier) => {
            return;
        });
        _rewardGranted = new System.Action<ShotRequest>((ShotRequest reward) => {
            return;
        });
        _rewardClaimed = new System.Action<ShotRequest>((ShotRequest reward) => {
            return;
        });
    }

    /// <summary>
    /// Synchronized locks on this instance for the combine, so concurrent subscriptions cannot
    /// overwrite each other; the Raise methods take no lock and invoke whichever chain the field
    /// held when read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddStepStartedListener(System.Action<SlotData> listener)
    {
        _stepStarted += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveStepStartedListener(System.Action<SlotData> listener)
    {
        // Removing a listener that was never added leaves the chain unchanged; if it was added
        // more than once, only the last addition is removed.
        _stepStarted -= listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddStepCompletedListener(System.Action<MachineRemovedData> listener)
    {
        _stepCompleted += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveStepCompletedListener(System.Action<MachineRemovedData> listener)
    {
        _stepCompleted -= listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddStepSkippedListener(System.Action<SlotData> listener)
    {
        _stepSkipped += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveStepSkippedListener(System.Action<SlotData> listener)
    {
        _stepSkipped -= listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddProgressChangedListener(System.Action<int, int> listener)
    {
        _progressChanged += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveProgressChangedListener(System.Action<int, int> listener)
    {
        _progressChanged -= listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddTierChangedListener(System.Action<int> listener)
    {
        _tierChanged += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveTierChangedListener(System.Action<int> listener)
    {
        _tierChanged -= listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddRewardGrantedListener(System.Action<ShotRequest> listener)
    {
        _rewardGranted += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveRewardGrantedListener(System.Action<ShotRequest> listener)
    {
        _rewardGranted -= listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddRewardClaimedListener(System.Action<ShotRequest> listener)
    {
        _rewardClaimed += listener;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveRewardClaimedListener(System.Action<ShotRequest> listener)
    {
        _rewardClaimed -= listener;
    }

    [Inject]
    public ActiveTargetChecker StepStore
    {
        private get {
            return _stepStore;
        }
        set {
            _stepStore = value;
        }
    }

    [Inject]
    public TargetHandlerRegistry RewardStore
    {
        private get {
            return _rewardStore;
        }
        set {
            _rewardStore = value;
        }
    }

    [Inject]
    public TargetRegistry StepBuilder
    {
        private get {
            return _stepBuilder;
        }
        set {
            _stepBuilder = value;
        }
    }

    /// <summary>
    /// Listeners run in the order added, after the empty seed; an exception from one stops the rest
    /// and propagates to the caller.
    /// </summary>
    public void RaiseStepStarted(SlotData slot)
    {
        _stepStarted(slot);
    }

    public void RaiseStepCompleted(int stepId, string stepName)
    {
        // A new MachineRemovedData is built on every raise, and all listeners of that raise share
        // the same instance.
        _stepCompleted(new MachineRemovedData(stepId, stepName, StepBuilder, RewardStore, StepStore));
    }

    public void RaiseStepSkipped(SlotData slot)
    {
        _stepSkipped(slot);
    }

    /// <summary>
    /// Internal, unlike the three step raises, so only code in this assembly can report progress,
    /// tiers and rewards.
    /// </summary>
    internal void RaiseProgressChanged(int current, int total)
    {
        _progressChanged(current, total);
    }

    internal void RaiseRewardGranted(ShotRequest reward)
    {
        _rewardGranted(reward);
    }

    internal void RaiseRewardClaimed(ShotRequest reward)
    {
        _rewardClaimed(reward);
    }

    internal void RaiseTierChanged(int tier)
    {
        _tierChanged(tier);
    }

    /// <summary>
    /// Static targets for the two cached seeds; they ignore their argument.
    /// </summary>
    private static void NoOpStepCompleted(MachineRemovedData data)
    {
    }

    private static void NoOpStepSkipped(SlotData slot)
    {
    }
}
