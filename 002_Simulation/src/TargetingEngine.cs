/*
 * Reacts to hits on shield nodes. Add subscribes to each shield's hitReceived event and stores the
 * shield by ID, and Remove undoes both steps. On a hit, it spawns an object at the shield's target
 * position along the hit direction, then raises the shield's two loot events.
 */
using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class TargetingEngine : IEngine, INodesEngine, INodeEngine<INode>
{
    ProjectileSpawner _physicsService;
    Dictionary<int, ShieldNode> _shields = new Dictionary<int, ShieldNode>();

    [Inject]
    internal ProjectileSpawner PhysicsService
    {
        get { return _physicsService; }
        private set { _physicsService = value; }
    }

    public Type[] AcceptedNodes()
    {
        return new[] { typeof(ShieldNode) };
    }

    public void Add(INode obj)
    {
        ShieldNode node = obj as ShieldNode;
        node.buffs.hitReceived.subscribers += OnShieldHit;
        // Dictionary.Add throws if a shield with the same ID is already registered.
        _shields.Add(node.ID, node);
    }

    public void Remove(INode obj)
    {
        ShieldNode node = obj as ShieldNode;
        node.buffs.hitReceived.subscribers -= OnShieldHit;
        _shields.Remove(node.ID);
    }

    void OnShieldHit(HitEventSource hit, int shieldId)
    {
        ShieldNode shield;
        // Hits for a shield id that is not registered are ignored.
        if (_shields.TryGetValue(shieldId, out shield))
        {
            Vector3 position = AimDirectionCalculator.GetTargetPosition(shield.combat);
            Vector3 direction = hit.hitDirection;
            PhysicsService.Spawn(shield, ref position, ref direction);
            // Runs after the spawn: onShieldHit is dispatched first, then onShieldEffect, both
            // with the shield id.
            shield.loot.onShieldHit.Dispatch(ref shieldId);
            shield.loot.onShieldEffect.Dispatch(ref shieldId);
        }
    }
}
