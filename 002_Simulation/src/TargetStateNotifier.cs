/*
 * Notifies listeners of a timed state for the local player's machine. When that machine is
 * removed, or is linked to another, it starts a coroutine on TaskRunner that tells listeners (id,
 * true), waits three seconds of frame time, executes a RequestRespawnPointCommand and then tells
 * listeners (id, false). On removal the ID passed is the local player's own; on linking it is the
 * linked ID. Subscriptions to MachineEventRelay are made after injection and dropped on framework
 * destruction.
 */
using System;
using System.Collections;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class TargetStateNotifier : Svelto.Context.IWaitForFrameworkDestruction, IInjectionListener, ITargetEventListener {
    private Action<int, bool> targetListeners;
    private MachineEventRelay targetEvents;
    private CommandBuilder commandBuilder;
    private TargetingService targeting;

    [Svelto.IoC.Inject]
    internal CommandBuilder CommandBuilderProvider {
        private get {
            return commandBuilder;
        }
        set {
            commandBuilder = value;
        }
    }

    [Svelto.IoC.Inject]
    internal MachineEventRelay TargetEvents {
        private get {
            return targetEvents;
        }
        set {
            targetEvents = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetingService Targeting {
        private get {
            return targeting;
        }
        set {
            targeting = value;
        }
    }

    public TargetStateNotifier() {
    }

    void IInjectionListener.OnDependenciesInjected() {
        this.TargetEvents.AddOnPairLinked(new Action<int, int>(this.OnPairLinked));
        this.TargetEvents.AddOnMachineRemoved(new Action<int>(this.OnMachineRemoved));
    }

    void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed() {
        this.TargetEvents.RemoveOnPairLinked(new Action<int, int>(this.OnPairLinked));
        this.TargetEvents.RemoveOnMachineRemoved(new Action<int>(this.OnMachineRemoved));
    }

    private void OnMachineRemoved(int machineId) {
        if (this.Targeting.IsMe(TargetType.Player, machineId)) {
            // Time.deltaTime follows Unity's time scale, so the three-second wait stalls while
            // time is paused.
            TaskRunner.Instance.Run(this.NotifyAfterDelay(3f, this.Targeting.GetLocalPlayerId()));
        }
    }

    public void AddStateListener(Action<int, bool> listener) {
        this.targetListeners += listener;
    }

    public void RemoveStateListener(Action<int, bool> listener) {
        this.targetListeners -= listener;
    }

    private void OnPairLinked(int machineId, int linkedId) {
        if (this.Targeting.IsMe(TargetType.Player, machineId)) {
            TaskRunner.Instance.Run(this.NotifyAfterDelay(3f, linkedId));
        }
    }

    private IEnumerator NotifyAfterDelay(float remainingTime, int notifyId) {
        // Listeners added during the wait still receive the false call, because the delegate field
        // is read again at the end.
        if (this.targetListeners != null) {
            this.targetListeners.Invoke(notifyId, true);
        }
        // Subtracts each frame's deltaTime until the time runs out. Example: at a steady 60 frames
        // per second, the 3 seconds take about 180 frames before the command runs.
        while ((remainingTime -= Time.deltaTime) > 0f) {
            yield return null;
        }
        RequestRespawnPointCommand delayedCommand = this.CommandBuilderProvider.Build<RequestRespawnPointCommand>();
        delayedCommand.Execute();
        if (this.targetListeners != null) {
            this.targetListeners.Invoke(notifyId, false);
        }
    }
}
