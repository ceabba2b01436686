/*
 * Tracks which shooters have a rocket lock on which targets and plays lock-warning sounds for the
 * local player. OnWeaponFired records the lock stage of rocket launchers in a per-target map keyed
 * by shooter, refreshes the audio, and dispatches a GameEventData for every weapon.
 * UpdateLockAudio acts only when the target is the local player. It takes the highest stage among
 * the shooters, notifies listeners and switches between four sound events, while Tick ramps a
 * parameter for up to three seconds at full lock. When a machine id is updated, that player's
 * locks are dropped everywhere and the audio is evaluated again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class RocketLockTracker : IWaitForFrameworkDestruction, IInjectionListener, ITickable
{
    /// <summary>
    /// The outer key is the target id and the inner map goes from shooter id to a nonzero lock
    /// stage. The map is created in OnDependenciesInjected, so the tracker must not be used before
    /// injection.
    /// </summary>
    private Dictionary<int, Dictionary<int, int>> _lockStagesByTarget;
    /// <summary>
    /// Rebuilt from the local player's locks on every rocket-launcher audio update, keeping only
    /// shooters whose recorded category is RocketLauncher.
    /// </summary>
    private Dictionary<int, int> _rocketLocks = new Dictionary<int, int>();
    /// <summary>
    /// Holds the last category seen for each shooter. Only RocketLauncher is ever stored, because
    /// OnWeaponFired writes here only for that category.
    /// </summary>
    private Dictionary<int, ItemCategory> _shooterCategories = new Dictionary<int, ItemCategory>();
    /// <summary>
    /// The stage the sounds currently reflect, from 0 to 3. It changes only in the switch of
    /// UpdateLockAudio.
    /// </summary>
    private int _currentStage;
    /// <summary>
    /// Seconds since full lock began: reset to 0 when stage 3 starts and capped at 3 by Tick.
    /// </summary>
    private float _lockTimer;
    private Action<int> _onLockStageChanged = delegate { };

    private MachineEventRelay _contextRegistry;
    private TargetLinkIndex _weaponRepository;
    private TargetingService _playerIdProvider;
    private GameEventObservable2 _eventDispatcher;
    private TargetTracker _ammoTracker;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddLockListener(Action<int> listener)
    {
        _onLockStageChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveLockListener(Action<int> listener)
    {
        _onLockStageChanged -= listener;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // OnFrameworkDestroyed removes this same method, so the subscribe and unsubscribe calls
        // must name the same handler.
        ContextRegistry.AddOnIdUpdated(OnMachineIdUpdated);
        _lockStagesByTarget = new Dictionary<int, Dictionary<int, int>>();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        ContextRegistry.RemoveOnIdUpdated(OnMachineIdUpdated);
    }

    [Inject]
    internal MachineEventRelay ContextRegistry
    {
        private get { return _contextRegistry; }
        set { _contextRegistry = value; }
    }

    [Inject]
    internal TargetLinkIndex WeaponRepository
    {
        private get { return _weaponRepository; }
        set { _weaponRepository = value; }
    }

    [Inject]
    internal TargetingService PlayerIdProvider
    {
        private get { return _playerIdProvider; }
        set { _playerIdProvider = value; }
    }

    [Inject]
    internal GameEventObservable2 EventDispatcher
    {
        private get { return _eventDispatcher; }
        set { _eventDispatcher = value; }
    }

    [Inject]
    internal TargetTracker AmmoTracker
    {
        private get { return _ammoTracker; }
        set { _ammoTracker = value; }
    }

    public void Tick(float delta)
    {
        // Runs only at full lock and until 3 seconds have passed. Example: with _lockTimer at 2.9
        // and delta 0.25, the timer becomes 3.15 and is clamped to 3. The parameter is then set to
        // 3, and later ticks skip this block.
        if (_currentStage == 3 && _lockTimer < 3f)
        {
            _lockTimer += delta;
            if (_lockTimer > 3f)
            {
                _lockTimer = 3f;
            }

            // The first id is the same one UpdateLockAudio uses for the full-lock event, so the
            // timer is applied to that sound.
            Fabric.EventManager.Instance.SetParameter(ObfuscatedStrings.GetString(1517138076), ObfuscatedStrings.GetString(1517138036), _lockTimer, (GameObject)null);
        }
    }

    public void OnWeaponFired(int shooterId, int targetId, int lockStage, Byte3 data, ItemCategory category)
    {
        // Only rocket launchers affect lock state and audio; other categories go straight to the
        // event dispatch.
        if (category == ItemCategory.RocketLauncher)
        {
            _shooterCategories[shooterId] = category;
            SetLockStage(targetId, shooterId, lockStage);
            UpdateLockAudio(targetId, category);
        }

        // Every shot is dispatched, and the fourth argument is true only when lockStage is 3.
        GameEventData eventData = new GameEventData(shooterId, targetId, WeaponRepository.GetSecondaryValue(TargetType.Player, targetId), lockStage == 3, data);
        EventDispatcher.Dispatch(ref eventData);
    }

    /// <summary>
    /// True when shooterId has a nonzero stage recorded against the local player.
    /// </summary>
    private bool IsLockingLocalPlayer(int shooterId)
    {
        int localPlayerId = PlayerIdProvider.GetLocalPlayerId();

        if (!_lockStagesByTarget.ContainsKey(localPlayerId))
        {
            return false;
        }

        Dictionary<int, int> locks = _lockStagesByTarget[localPlayerId];
        return locks.ContainsKey(shooterId) && locks[shooterId] > 0;
    }

    private void OnMachineIdUpdated(int playerId)
    {
        // Must be read before the maps are changed below, because clearing them removes the lock
        // this check looks for.
        bool wasLockingLocalPlayer = IsLockingLocalPlayer(playerId);

        // The player's incoming locks are emptied but its inner map stays, so GetHighestLockStage
        // still finds the key and returns 0.
        if (_lockStagesByTarget.ContainsKey(playerId))
        {
            _lockStagesByTarget[playerId].Clear();
        }

        // Removes the player as a shooter from every target.
        foreach (Dictionary<int, int> locks in _lockStagesByTarget.Values)
        {
            if (locks.ContainsKey(playerId))
            {
                locks.Remove(playerId);
            }
        }

        // If the player had been locking the local player, the local player's audio is computed
        // again with the player's stored category, so the warning can drop.
        if (wasLockingLocalPlayer)
        {
            int localPlayerId = PlayerIdProvider.GetLocalPlayerId();
            if (_shooterCategories.ContainsKey(playerId))
            {
                UpdateLockAudio(localPlayerId, _shooterCategories[playerId]);
            }
        }
        else if (_shooterCategories.ContainsKey(playerId))
        {
            // Otherwise the update targets the player itself, which returns at once unless that
            // player is the local player.
            UpdateLockAudio(playerId, _shooterCategories[playerId]);
        }
    }

    private void UpdateLockAudio(int targetId, ItemCategory category)
    {
        // Targets other than the local player, and targets that were never locked, return early,
        // so the sounds reflect only locks on the local player.
        if (targetId != PlayerIdProvider.GetLocalPlayerId() || !_lockStagesByTarget.ContainsKey(targetId))
        {
            return;
        }

        Dictionary<int, int> locks = _lockStagesByTarget[targetId];

        if (category == ItemCategory.RocketLauncher)
        {
            _rocketLocks.Clear();
            foreach (KeyValuePair<int, int> entry in locks)
            {
                // The lookup has no check, but every shooter in these maps was added by
                // OnWeaponFired after its category was stored, so the key exists.
                if (_shooterCategories[entry.Key] == ItemCategory.RocketLauncher)
                {
                    _rocketLocks[entry.Key] = entry.Value;
                }
            }

            // AmmoTracker receives the local player's complete shooter-to-stage map, not the
            // filtered _rocketLocks.
            AmmoTracker.UpdateTargets(locks);
        }

        // There is nothing to do when there are no locks and the current stage is already 0.
        if (locks.Count == 0 && _currentStage == 0)
        {
            return;
        }

        // Listeners and sounds change only when the highest stage differs from the current one.
        // Example: shooters at stages 1 and 2 give stage 2, and if _currentStage is 1, listeners
        // receive 2 and the near-lock event plays.
        int stage = GetHighestLockStage(targetId);
        if (stage == _currentStage)
        {
            return;
        }

        _onLockStageChanged(stage);

        string noLockEvent = ObfuscatedStrings.GetString(1517138031);
        string partialLockEvent = ObfuscatedStrings.GetString(1517137988);
        string nearLockEvent = ObfuscatedStrings.GetString(1517137949);
        string fullLockEvent = ObfuscatedStrings.GetString(1517138076);

        // Each case plays one of the four events and stops the other three. A stage outside 0 to 3
        // still notifies listeners but leaves _currentStage unchanged.
        switch (stage)
        {
            case 0:
                Fabric.EventManager.Instance.PostEvent(noLockEvent, Fabric.EventAction.PlaySound);
                Fabric.EventManager.Instance.PostEvent(partialLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(nearLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(fullLockEvent, Fabric.EventAction.StopSound);
                _currentStage = 0;
                break;
            case 1:
                Fabric.EventManager.Instance.PostEvent(noLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(partialLockEvent, Fabric.EventAction.PlaySound);
                Fabric.EventManager.Instance.PostEvent(nearLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(fullLockEvent, Fabric.EventAction.StopSound);
                _currentStage = 1;
                break;
            case 2:
                Fabric.EventManager.Instance.PostEvent(noLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(partialLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(nearLockEvent, Fabric.EventAction.PlaySound);
                Fabric.EventManager.Instance.PostEvent(fullLockEvent, Fabric.EventAction.StopSound);
                _currentStage = 2;
                break;
            case 3:
                Fabric.EventManager.Instance.PostEvent(noLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(partialLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(nearLockEvent, Fabric.EventAction.StopSound);
                Fabric.EventManager.Instance.PostEvent(fullLockEvent, Fabric.EventAction.PlaySound);
                _currentStage = 3;
                // Restarting the timer lets Tick ramp the full-lock parameter again from 0.
                _lockTimer = 0f;
                break;
        }
    }

    private int GetHighestLockStage(int targetId)
    {
        Dictionary<int, int> locks = _lockStagesByTarget[targetId];
        // An empty map yields 0. Otherwise the result is the largest stored stage, and never below
        // 0 because highest starts at 0.
        if (locks.Count == 0)
        {
            return 0;
        }

        int highest = 0;
        foreach (int stage in locks.Values)
        {
            if (stage > highest)
            {
                highest = stage;
            }
        }

        return highest;
    }

    private void SetLockStage(int targetId, int shooterId, int stage)
    {
        Dictionary<int, int> locks;
        if (!_lockStagesByTarget.ContainsKey(targetId))
        {
            locks = new Dictionary<int, int>();
            _lockStagesByTarget[targetId] = locks;
        }
        else
        {
            locks = _lockStagesByTarget[targetId];
        }

        // Stage 0 removes the shooter instead of storing it, so the inner maps hold only nonzero
        // stages. Removing a shooter that is absent does nothing.
        if (stage == 0)
        {
            locks.Remove(shooterId);
        }
        else
        {
            locks[shooterId] = stage;
        }
    }
}
