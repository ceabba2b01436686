using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class Modules
{
    public readonly FasterList<Collider> Colliders = new FasterList<Collider>();
    public bool HasTargets;
    public int TargetPlayerId;
    public int MachineId;
    public TargetType TargetType;
    public Vector3 TargetOffset;
    public Transform TargetTransform;

    public FasterList<Collider> GetColliders()
    {
        return Colliders;
    }

    public bool HasTarget()
    {
        return HasTargets;
    }

    public void SetHasTarget(bool hasTarget)
    {
        HasTargets = hasTarget;
    }

    public int GetTargetId()
    {
        return TargetPlayerId;
    }

    public void SetTargetId(int targetId)
    {
        TargetPlayerId = targetId;
    }

    public void SetTargetPoolId(int poolId)
    {
        MachineId = poolId;
    }

    public void SetTargetType(TargetType targetType)
    {
        TargetType = targetType;
    }

    public void SetTargetTransform(Transform target)
    {
        TargetTransform = target;
    }

    public void SetContactPoint(Vector3 contactPoint)
    {
        TargetOffset = TargetTransform != null ? TargetTransform.InverseTransformPoint(contactPoint) : contactPoint;
    }
}
