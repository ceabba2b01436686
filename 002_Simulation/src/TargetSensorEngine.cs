/*
 * Keeps one current target on each PlayerCoreNode's model from what its trigger body touches. Add
 * registers the node under its TriggerBody and subscribes to four collision and trigger events,
 * and every handler finds the node through that body map. Enter events are processed only while
 * the node's physics is active. Environment contacts become a secondary impact on the crew, while
 * damageable targets that pass the team filter in SetIDs become or refresh the current target.
 * Exit events are processed regardless of activity: they drop colliders, clear the target once
 * none remain, and dispatch an exit notification.
 */
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class TargetSensorEngine : IEngine, INodesEngine, INodeEngine<INode>
{
    private TargetRegistry _munitionsRouter;
    private TargetLinkIndex _idRouter;
    private TargetingService _munitionRules;
    private Dictionary<int, PlayerCoreNode> munitionNodeMap = new Dictionary<int, PlayerCoreNode>();
    /// <summary>
    /// Every handler indexes this map by body, so an event from an unregistered body throws. Add
    /// throws ArgumentException if the same body or ID is added twice.
    /// </summary>
    private Dictionary<TriggerBody, PlayerCoreNode> unityColliderNodeMap = new Dictionary<TriggerBody, PlayerCoreNode>();

    [Inject]
    internal TargetRegistry TargetIndex
    {
        get { return _munitionsRouter; }
        private set { _munitionsRouter = value; }
    }

    [Inject]
    internal TargetLinkIndex DamageCalculator
    {
        get { return _idRouter; }
        private set { _idRouter = value; }
    }

    [Inject]
    internal TargetingService TeamRules
    {
        get { return _munitionRules; }
        private set { _munitionRules = value; }
    }


    public System.Type[] AcceptedNodes()
    {
        return new[] {typeof(PlayerCoreNode)};
    }

    public void Add(INode node)
    {
        var munitionNode = node as PlayerCoreNode;
        if (munitionNode != null)
        {
            munitionNodeMap.Add(munitionNode.ID, munitionNode);
            var hasCollider = munitionNode.animation;
            hasCollider.GetCollisionEnter().subscribers += OnCollisionEnter;
            hasCollider.GetCollisionExit().subscribers += OnCollisionExit;
            hasCollider.GetTriggerEnter().subscribers += OnTriggerEnter;
            hasCollider.GetTriggerExit().subscribers += OnTriggerExit;

            // The body is registered only after the subscriptions, and Remove mirrors this by
            // unsubscribing before removing the entry.
            unityColliderNodeMap.Add(hasCollider, munitionNode);
        }
    }

    public void Remove(INode node)
    {
        var munitionNode = node as PlayerCoreNode;
        if (munitionNode != null)
        {
            munitionNodeMap.Remove(munitionNode.ID);
            var hasCollider = munitionNode.animation;
            hasCollider.GetCollisionEnter().subscribers -= OnCollisionEnter;
            hasCollider.GetCollisionExit().subscribers -= OnCollisionExit;
            hasCollider.GetTriggerEnter().subscribers -= OnTriggerEnter;
            hasCollider.GetTriggerExit().subscribers -= OnTriggerExit;

            unityColliderNodeMap.Remove(hasCollider);
        }
    }

    private void OnCollisionEnter(TriggerBody body, Collision collision)
    {
        var node = unityColliderNodeMap[body];
        if (node.physics.IsActive())
        {
            // For collisions, the first contact point is used as the contact.
            UpdateOnTriggerEnter(node, collision.collider, collision.contacts[0].point);
        }
    }

    private void OnCollisionExit(TriggerBody body, Collision collision)
    {
        var node = unityColliderNodeMap[body];
        // Exit is not gated on IsActive, so colliders can still be released and the target cleared
        // after deactivation.
        UpdateOnTriggerExit(node, collision.collider);
        var collisionSource = node.cargo;
        var id = node.ID;
        collisionSource.GetCollisionExited()
            .Dispatch(ref id);
    }

    private void OnTriggerEnter(TriggerBody body, Collider other)
    {
        var node = unityColliderNodeMap[body];
        if (node.physics.IsActive())
        {
            var gameObject = other.gameObject;
            var layer = gameObject.layer;
            // Objects on the effect layer are ignored entirely.
            if (layer == LayerMasks.EffectLayerIndex)
            {
                return;
            }

            Vector3 contactPoint;
            Collider targetCollider;
            // Triggers report no contact points, so the other collider's transform position stands
            // in as the contact.
            contactPoint = other.transform.position;


            targetCollider = other;

            UpdateOnTriggerEnter(node, targetCollider, contactPoint);
        }
    }

    private void OnTriggerExit(TriggerBody body, Collider other)
    {
        var node = unityColliderNodeMap[body];
        UpdateOnTriggerExit(node, other);

        var collisionSource = node.cargo;
        var id = node.ID;
        collisionSource.GetTriggerExited()
            .Dispatch(ref id);
    }

    private void UpdateOnTriggerEnter(PlayerCoreNode node, Collider collider, Vector3 contactPoint)
    {
        var targetType = LayerTargetMapper.GetTargetType(collider.gameObject.layer);

        if (targetType == Simulation.Hardware.Weapons.TargetType.Environment)
        {
            // For environment hits, the contact is replaced by the point on the collider's bounds
            // closest to the node's position, and no target state is changed.
            contactPoint = collider.ClosestPointOnBounds(node.movement.T.position);

            HandleEnvironmentExplosion(node.ownership, node.ID, contactPoint);

            return;
        }

        int targetComponentID;
        // Non-damageable types and targets rejected by the team filter leave the current target
        // untouched.
        if (!LayerTargetMapper.IsDamageable(targetType) ||
            !SetIDs(collider, targetType, out targetComponentID, 
				node.identity.isEnemy))
        {
            return;
        }

        var proximityDeterminable = node.model;

        // The three blocks run in sequence. With no target or the same target, the collider joins
        // the list and all fields are set. With a different target, the list is reset to this
        // collider and the target switches; for example, holding 5 and touching 7 retargets to 7.
        // The final block then refreshes transform and contact for the now-current target,
        // including right after either earlier block.
        if (!proximityDeterminable.HasTarget() ||
            proximityDeterminable.GetTargetId() == targetComponentID)
        {
            proximityDeterminable.GetColliders().Add(collider);
            proximityDeterminable.SetHasTarget(true);
            proximityDeterminable.SetTargetPoolId(DamageCalculator.GetValue(targetType, targetComponentID));
            proximityDeterminable.SetTargetId(targetComponentID);
            proximityDeterminable.SetTargetType(targetType);
            proximityDeterminable.SetTargetTransform(collider.transform);
            proximityDeterminable.SetContactPoint(contactPoint);
        }

        if (proximityDeterminable.HasTarget() && proximityDeterminable.GetTargetId() != targetComponentID)
        {
            proximityDeterminable.GetColliders().Clear();
            proximityDeterminable.GetColliders().Add(collider);
            proximityDeterminable.SetTargetPoolId(DamageCalculator.GetValue(targetType, targetComponentID));
            proximityDeterminable.SetTargetId(targetComponentID);
            proximityDeterminable.SetTargetType(targetType);
            proximityDeterminable.SetTargetTransform(collider.transform);
            proximityDeterminable.SetContactPoint(contactPoint);
        }

        if (proximityDeterminable.HasTarget() && proximityDeterminable.GetTargetId() == targetComponentID)
        {
            proximityDeterminable.SetTargetTransform(collider.transform);
            proximityDeterminable.SetContactPoint(contactPoint);
        }
    }

    private void UpdateOnTriggerExit(PlayerCoreNode node, Collider collider)
    {
        var targetType =
            LayerTargetMapper.GetTargetType(collider.gameObject.layer);

        if (targetType == Simulation.Hardware.Weapons.TargetType.Environment)
        {
            return;
        }

        if (!LayerTargetMapper.IsDamageable(targetType))
        {
            return;
        }

        var proximityDeterminable = node.model;

        if (!proximityDeterminable.HasTarget())
        {
            return;
        }

        int targetComponentID;
        if (!SetIDs(collider, targetType, out targetComponentID, node.identity.isEnemy))
        {
            return;
        }

        if (proximityDeterminable.GetTargetId() != targetComponentID) return;

        var managedColliders = proximityDeterminable.GetColliders();
        // The target is kept until the last of its colliders leaves; colliders of other targets
        // are ignored here.
        managedColliders.UnorderredRemove(collider);

        if (managedColliders.Count > 0) return;

        proximityDeterminable.SetHasTarget(false);
        // The list is already empty here, so Clear only guarantees that state.
        managedColliders.Clear();
    }

    private void HandleEnvironmentExplosion(Crew crew, int mineEntityId, Vector3 contactPoint)
    {
        var munitionExploded =
            new HitInfo(mineEntityId, contactPoint, Quaternion.identity, Vector3.up);
        crew.GetHitSecondaryImpact().Dispatch(ref munitionExploded);
    }

    /// <summary>
    /// Resolves the collider's root object to a target ID and its pool ID. Team bases are accepted
    /// unless they are the node's own. Otherwise, a hostile node accepts only enemies and a
    /// non-hostile node accepts only non-enemies.
    /// </summary>
    private bool SetIDs(Collider collider, Simulation.Hardware.Weapons.TargetType targetType, out int targetId, bool hostile)
    {
        var targetGameobject = ObjectUtilities.GetRootObject(collider.transform);

        targetId = TargetIndex.GetId(targetType, targetGameobject);
        var poolId = DamageCalculator.GetValue(targetType, targetId);
        if (targetType == Simulation.Hardware.Weapons.TargetType.TeamBase)
        {
            var baseId = poolId;
            return !TeamRules.IsSelf(baseId);
        }

        if (hostile)
        {
            return TeamRules.IsEnemy(targetType, poolId);
        }

        return !TeamRules.IsEnemy(targetType, poolId);
    }
}
