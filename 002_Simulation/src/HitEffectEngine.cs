/*
 * Reacts to hit events on ConfigHolder nodes. Add subscribes OnHit to each node's hit dispatcher
 * and indexes the node by ID, and Remove undoes both. On a hit for a tracked node it spawns a
 * trajectory from the aimed target position to the hit point and fires four loot observables with
 * the node id. When the node's cooldown is active it also sends the node's camera-shake amount
 * through the observable passed to the constructor.
 */
using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class HitEffectEngine : IEngine, INodesEngine, INodeEngine<INode> {
    private FloatObservable _cameraShake;
    private ProjectileSpawner _trajectory;
    private Dictionary<int, ConfigHolder> _nodes = new Dictionary<int, ConfigHolder>();

    // Initializes a new instance of the HitEffectEngine class.
    public HitEffectEngine(FloatObservable cameraShake) {
        _cameraShake = cameraShake;
    }

    // Gets the projectile spawner.
    [Inject]
    internal ProjectileSpawner Trajectory {
        get {
            return _trajectory;
        }
        private set {
            _trajectory = value;
        }
    }

    // Gets types of nodes accepted by the engine.
    public Type[] AcceptedNodes() {
        return new Type[] { typeof(ConfigHolder) };
    }

    // Adds a node to the engine.
    public void Add(INode obj) {
        ConfigHolder node = obj as ConfigHolder;
        node.buffs.GetHitDispatcher().subscribers += OnHit;
        // A second Add with the same ID throws here, after OnHit has already been subscribed
        // above.
        _nodes.Add(node.ID, node);
    }

    // Removes a node from the engine.
    public void Remove(INode obj) {
        ConfigHolder node = obj as ConfigHolder;
        node.buffs.GetHitDispatcher().subscribers -= OnHit;
        _nodes.Remove(node.ID);
    }

    // Handles a hit event.
    private void OnHit(HitEventSource source, int nodeId) {
        ConfigHolder node;
        // Hits reported for ids no longer in _nodes, for example after Remove, are ignored.
        if (_nodes.TryGetValue(nodeId, out node)) {
            Vector3 targetPosition = AimDirectionCalculator.GetTargetPosition(node.combat);
            Vector3 hitPoint = source.GetHitPoint();
            Trajectory.Spawn(node, ref targetPosition, ref hitPoint);
            node.loot.GetShotFiredObservable().Dispatch(ref nodeId);
            node.loot.GetRecoilObservable().Dispatch(ref nodeId);
            node.loot.GetMuzzleFlashObservable().Dispatch(ref nodeId);
            node.loot.GetSoundObservable().Dispatch(ref nodeId);
            if (node.cooldown.IsActive()) {
                float shake = node.visibility.GetCameraShake();
                _cameraShake.Dispatch(ref shake);
            }
        }
    }
}
