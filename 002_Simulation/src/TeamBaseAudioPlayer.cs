/*
 * Plays team-base loop sounds and shot impact sounds through Fabric's EventManager. After
 * injection it listens for resolved shots and preallocates pooled sound objects. Each impact takes
 * one object from pool 1, places it at the world position of the first hit block, and posts a
 * destroyed or hit event on it. Each team registers its base, which starts the normal loop at
 * once, and StartTeamBaseLoops swaps that team's loop for the damaged variant.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

internal sealed class TeamBaseAudioPlayer : IInjectionListener {
    private MachineEventRelay _eventBus;
    private GameObjectPool _soundPool;
    private Dictionary<int, GameObject> _teamBases = new Dictionary<int, GameObject>();

    // Initializes a new instance of the TeamBaseAudioPlayer class.
    public TeamBaseAudioPlayer() {}

    // Sets up dependencies.
    void IInjectionListener.OnDependenciesInjected() {
        EventBus.AddOnShotResolved(OnShotResolved);
        // Preallocates pool 1, the same pool id GetSoundObject draws from, with the same factory
        // that CreateSoundObject uses.
        SoundPool.Preallocate(1, 20, () => GameObjectPoolExtensions.AddRecycleOnDisableForAudio(SoundPool));
    }

    [Inject]
    internal MachineEventRelay EventBus {
        private get {
            return _eventBus;
        }
        set {
            _eventBus = value;
        }
    }

    [Inject]
    internal GameObjectPool SoundPool {
        private get {
            return _soundPool;
        }
        set {
            _soundPool = value;
        }
    }

    public void RegisterLoop(int team, GameObject teamBase) {
        // Dictionary.Add throws if the team already has a base, so each team can register only
        // once.
        _teamBases.Add(team, teamBase);
        PlayLoop(teamBase);
    }

    public void StartTeamBaseLoops(int team) {
        // Stops the normal loop on this team's base and posts the damaged loop on the same object.
        // An unregistered team throws KeyNotFoundException.
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.TeamBaseLoop), Fabric.EventAction.StopSound, _teamBases[team]);
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.TeamBaseLoopDamaged), _teamBases[team]);
    }

    private void PlayLoop(GameObject teamBase) {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.TeamBaseLoop), teamBase);
    }

    // Plays destruction and hit sounds for a resolved shot.
    private void OnShotResolved(WeaponTargetState state) {
        // More than one primary hit posts the multi-destroyed sound, and a single hit posts the
        // cube-destroyed sound. Either way only one sound object is used, placed at the first hit
        // block.
        if (state.primaryHits.Count > 0) {
            GameObject soundObject = GetSoundObject(state.primaryHits[0], state.targetType, state.body);
            if (state.primaryHits.Count > 1) {
                Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.CrystalMultiDestroyed), soundObject);
            } else {
                Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.ProtoniumCubeDestroyed), soundObject);
            }
        }
        // Secondary hits are handled independently of primary ones, so one resolved shot can post
        // two sounds, each on its own pooled object.
        if (state.secondaryHits.Count > 0) {
            GameObject soundObject = GetSoundObject(state.secondaryHits[0], state.targetType, state.body);
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.ProtoniumCubeHit), soundObject);
        }
    }

    private GameObject GetSoundObject(Block block, TargetType targetType, Rigidbody body) {
        GameObject soundObject = SoundPool.Use(1, CreateSoundObject);
        // Activated explicitly, since an object taken from the pool may be inactive.
        soundObject.SetActive(true);
        soundObject.transform.position = GridConversion.GetWorldPositionFromBody(block.position, body, targetType);
        return soundObject;
    }

    private GameObject CreateSoundObject() {
        return GameObjectPoolExtensions.AddRecycleOnDisableForAudio(SoundPool);
    }
}
