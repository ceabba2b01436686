using Simulation.Hardware.Weapons;
using UnityEngine;

internal struct HitPoint
{
    public bool HitsAlly;
    public bool HitsSelf;
    public bool HitsAllyStructure;

    public Vector3 point;
    public Vector3 normal;
    public TargetType targetType;
    public int targetId;
    public bool canDamage;
    public bool hitShield;
    public bool isBaseProtected;
    public bool isDestroyed;
    public bool isInvalid;
    public bool isProtected;
    public bool instantImpact;
    public bool vehicleOnGround;
    public bool continuousFire;
    public bool useTurret;
    public bool scipFiring;
    public Vector3 targetOrigin;
    public Vector3 launchPosition;
    public Vector3 movementDispersionOffset;
    public float powerRequirement;

    public VoxelScanner.VoxelHit kgl;

    public RaySphereTestStatus status
    {
        get
        {
            if (targetType != TargetType.Player)
                return RaySphereTestStatus.OtherHit;
            return targetId >= 0 ? RaySphereTestStatus.PlayerHit : RaySphereTestStatus.NoHit;
        }
    }

    public void Reset(ref TargetRaycaster.TargetRay ray)
    {
        this = default(HitPoint);
        targetId = -1;
        point = ray.Origin + ray.Direction * ray.MaxDistance;
        normal = -ray.Direction;
    }
}
