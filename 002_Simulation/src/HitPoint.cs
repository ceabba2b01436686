using Simulation.Hardware.Weapons;
using UnityEngine;

internal struct HitPoint
{
    public Vector3 Point;
    public Vector3 Normal;
    public TargetType TargetType;
    public int TargetId;
    public Block Cube;
    public bool HitsAlly;
    public bool HitsSelf;
    public bool HitsAllyStructure;

    public Vector3 point;
    public Vector3 normal;
    public Vector3 hitPoint;
    public TargetType targetType;
    public int targetId;
    public int targetID;
    public int vehicleInstanceID;
    public Block cube;
    public Block cubeHit;
    public Block hitInfo;
    public Block hitLocation;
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

    public TargetType kge;
    public int kgf;
    public Vector3 kgg;
    public Vector3 kgh;
    public bool kgi;
    public bool kgj;
    public bool kgk;
    public VoxelScanner.VoxelHit kgl;

    public RaySphereTestStatus status
    {
        get
        {
            if (TargetType != TargetType.Player)
                return RaySphereTestStatus.OtherHit;
            return TargetId >= 0 ? RaySphereTestStatus.PlayerHit : RaySphereTestStatus.NoHit;
        }
    }

    public void Reset(ref TargetRaycaster.TargetRay ray)
    {
        this = default(HitPoint);
        TargetId = -1;
        Point = ray.Origin + ray.Direction * ray.MaxDistance;
        Normal = -ray.Direction;
    }
}
