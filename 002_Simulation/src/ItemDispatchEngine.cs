/*
 * Turns weapon hits into spawns and impact events for registered EmptyOperationRequest nodes. Add
 * and Remove keep a map keyed by node ID, and attach or detach hitAction on each node's hit
 * dispatcher. When a hit arrives, hitAction finds the node by the weapon ID it carries and spawns
 * through the injected ProjectileSpawner, at the aim target position along the hit direction. It
 * then fires four loot impact events and, for weapons owned locally, publishes a fire value on the
 * shared FloatObservable.
 */
using Svelto.ECS;
using Svelto.IoC;
using System.Collections.Generic;
using UnityEngine;
using System;

sealed class ItemDispatchEngine : IEngine, INodesEngine, INodeEngine<INode>
{
    FloatObservable _fireValueObservable;
    /// <summary>
    /// Keyed by node ID. hitAction looks weapons up here by the ID the dispatcher passes, so a hit
    /// with an ID not in the map does nothing.
    /// </summary>
    Dictionary<int, EmptyOperationRequest> _nodes = new Dictionary<int, EmptyOperationRequest>();

    public ItemDispatchEngine(FloatObservable fireValueObservable)
    {
        _fireValueObservable = fireValueObservable;
    }

    [Inject]
    internal ProjectileSpawner TargetScanner { get; private set; }

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(EmptyOperationRequest) };
    }

    public void Add(INode node)
    {
        var impactNode = node as EmptyOperationRequest;

        // The handler is attached before the map entry is added. A duplicate ID makes
        // Dictionary.Add throw while the handler stays attached.
        impactNode.buffs.GetHitDispatcher().subscribers += hitAction;

        _nodes.Add(impactNode.ID, impactNode);
    }

    public void Remove(INode node)
    {
        var impactNode = node as EmptyOperationRequest;

        impactNode.buffs.GetHitDispatcher().subscribers -= hitAction;

        _nodes.Remove(impactNode.ID);
    }

    void hitAction(HitEventSource hitSource, int weaponID)
    {
        EmptyOperationRequest node;

        if (_nodes.TryGetValue(weaponID, out node))
        {
            Vector3 position = AimDirectionCalculator.GetTargetPosition(node.combat);
            Vector3 direction = hitSource.GetDirection();

            TargetScanner.Spawn(node, ref position, ref direction);

            node.loot.GetImpactParticleEvent().Dispatch(ref weaponID);
            node.loot.GetImpactGroundEvent().Dispatch(ref weaponID);
            node.loot.GetImpactWaterEvent().Dispatch(ref weaponID);
            node.loot.GetImpactLightEvent().Dispatch(ref weaponID);

            if (node.cooldown.weaponOwnedByMe)
            {
                float fireValue = node.visibility.GetFactor();

                // Chaingun hits publish zero instead of the visibility factor.
                if (node.ammo.GetItemCategory() == ItemCategory.Chaingun)
                {
                    fireValue = 0f;
                }

                _fireValueObservable.Dispatch(ref fireValue);
            }
        }
    }
}
