/*
 * Shows a leader effect on player ships. Each spawned player gets an effect object attached at its
 * rigidbody's centre of mass, stored by player id. A leader change switches the effect off on the
 * old leader and on for the new one, and player removal stops or restarts effects. State changes
 * hide or show the local player's own leader particles. Handlers are registered once dependencies
 * are injected and removed on framework destruction.
 */
using Svelto.Context;
using Svelto.ECS;
using Svelto.Factories;
using Svelto.IoC;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class PitLeaderController : IWaitForFrameworkDestruction, IInjectionListener
{
    public PitLeaderController()
    {
    }

    /// <summary>
    /// Registration waits for injection because every event source used here is an injected
    /// property.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        PlayerEvents.AddStepStartedListener(OnPlayerSpawned);

        LeaderSelection.handler += OnLeaderChanged;

        PlayerEvents.AddStepSkippedListener(OnPlayerRemoved);

        FxEvents.AddOnPairLinked(OnLeaderFxStopped);

        StateEvents.AddZoomListener(OnStateChanged);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        PlayerEvents.RemoveStepStartedListener(OnPlayerSpawned);

        LeaderSelection.handler -= OnLeaderChanged;

        PlayerEvents.RemoveStepSkippedListener(OnPlayerRemoved);

        StateEvents.RemoveZoomListener(OnStateChanged);

        FxEvents.RemoveOnPairLinked(OnLeaderFxStopped);
    }

    [Inject]
    internal ActiveTargetChecker TeamQuery { private get; set; }
    [Inject]
    internal IntNotifier LeaderSelection { private get; set; }
    [Inject]
    internal IGameObjectFactory GameObjectFactory { private get; set; }
    [Inject]
    internal RigidbodyLocator ShipBodies { private get; set; }
    [Inject]
    internal TargetLinkIndex SlotResolver { private get; set; }
    [Inject]
    internal TutorialEventHub PlayerEvents { private get; set; }
    [Inject]
    internal TargetingService TeamSlots { private get; set; }
    [Inject]
    internal WeaponZoomController StateEvents { private get; set; }
    [Inject]
    internal MachineEventRelay FxEvents { private get; set; }
    #region States

    /// <summary>
    /// In the Active state the local player's leader particle renderers are hidden and its trail
    /// time is set to -1; in any other state they are shown again with time 1. Both branches need
    /// the local player to have spawned, since _leaderRenderers and its _leaderEffects entry are
    /// filled in OnPlayerSpawned.
    /// </summary>
    void OnStateChanged(ActivityState gameState, float time)
    {
        if (gameState == ActivityState.Active)
        {
            for (int i = 0; i < _leaderRenderers.Count; i++)
                if (_leaderRenderers[i] != null)
                    _leaderRenderers[i].enabled = false;

            _leaderEffects[TeamSlots.GetLocalPlayerId()].trailRend.time = -1f;
        }
        else
        {
            for (int i = 0; i < _leaderRenderers.Count; i++)
                if (_leaderRenderers[i] != null)
                    _leaderRenderers[i].enabled = true;

            _leaderEffects[TeamSlots.GetLocalPlayerId()].trailRend.time = 1f;
        }
    }

    #endregion


    #region Leader effects tracking

    /// <summary>
    /// A repeat of the current leader does nothing. Example: leader 3 then 5 stores 3 as previous
    /// and turns its effect off if 3 is still an active player, then turns on 5's effect if one
    /// exists. The first change has no previous leader, because _currentLeader starts at -1.
    /// </summary>
    void OnLeaderChanged(int leader)
    {
        if (_currentLeader != leader)
        {
            if (_currentLeader >= 0)
            {
                _previousLeader = _currentLeader;

                if (IsActivePlayer(_previousLeader))
                    _leaderEffects[_previousLeader].SetLeader(false);
            }

            _currentLeader = leader;

            PitLeaderFX leaderFx;
            if (_leaderEffects.TryGetValue(leader, out leaderFx) && leaderFx != null)
                leaderFx.SetLeader(true);
        }

    }

    bool IsActivePlayer(int playerID)
    { return TeamQuery.IsActive(Simulation.Hardware.Weapons.TargetType.Player, playerID); }

    /// <summary>
    /// Stops the effect only when the player in the event is the current leader.
    /// </summary>
    void OnLeaderFxStopped(int playerID, int time)
    {
        PitLeaderFX leaderFx;
        if (_currentLeader == playerID && _leaderEffects.TryGetValue(_currentLeader, out leaderFx) && leaderFx != null)
            leaderFx.StopLeaderFX();
    }

    /// <summary>
    /// A removed former leader who is not also current has its effect stopped at once and
    /// _previousLeader cleared. Removing the current leader restarts its effect instead.
    /// </summary>
    void OnPlayerRemoved(SlotData playerEntityDescriptor)
    {
        if ((playerEntityDescriptor.id == _previousLeader) &&
            (_previousLeader != _currentLeader))
        {
            _leaderEffects[_previousLeader].StopLeaderFXImmediately();
            _previousLeader = -1;
        }

        if (_currentLeader == playerEntityDescriptor.id)
            RestartLeaderEffect();
    }

    /// <summary>
    /// Builds the effect object and parents it to the player's rigidbody at its centre of mass,
    /// with no local rotation. Its PitLeaderFX is stored under the player id, replacing any earlier
    /// one for that id.
    /// </summary>
    void OnPlayerSpawned(SlotData playerEntityDescriptor)
    {
        var artifact = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517141540));
        var artifactTrans = artifact.transform;
        var playerSimulationDescriptor = SlotResolver.GetSecondaryValue(TargetType.Player, playerEntityDescriptor.id);
        var player = ShipBodies.GetRigidbody(TargetType.Player, playerSimulationDescriptor);

        artifactTrans.parent = player.transform;
        artifactTrans.localRotation = Quaternion.identity;
        artifactTrans.localPosition = player.centerOfMass;

        _leaderEffects[playerEntityDescriptor.id] = artifact.GetComponent<PitLeaderFX>();

        artifact.SetActive(true);

        var playerID = playerEntityDescriptor.id;

        #region FX collection out of frame
        // For the local player only, caches every particle renderer under the effect, inactive
        // ones included, for OnStateChanged to toggle.
        if (TeamSlots.IsMe(TargetType.Player, playerID) == true)
        {
            _leaderRenderers = new FasterList<ParticleSystemRenderer>(_leaderEffects[playerID].GetComponentsInChildren<ParticleSystemRenderer>(true));
        }
        #endregion
    }

    void RestartLeaderEffect()
    {
        _leaderEffects[_currentLeader].RestartEffect();
    }
    #endregion

    #region Private Fields
    readonly Dictionary<int, PitLeaderFX> _leaderEffects = new Dictionary<int, PitLeaderFX>();
    #endregion

    #region Leader sfx & fx transferring
    /// <summary>
    /// -1 means no player.
    /// </summary>
    int _currentLeader = -1, _previousLeader = -1;
    #endregion

    Svelto.DataStructures.FasterList<ParticleSystemRenderer> _leaderRenderers;
}
