/// <summary>
/// Applies one reported weapon hit. It checks that the target id is linked, resolves the shooter
/// and target indices, and stops when the shooter is dead or the target is inactive. Otherwise it
/// builds a HitInfo from the target's cube world and rigidbody, dispatches it to ShotDispatcher,
/// and can push the body with an impulse. Any exception during the hit is logged, so one bad hit
/// does not stop the caller.
/// </summary>
internal sealed class WeaponFireHandler
{
    public WeaponFireHandler()
    {
    }

    [Svelto.IoC.Inject]
    internal ActiveTargetChecker TargetLookup
    {
        private get
        {
            return targetLookup;
        }

        set
        {
            targetLookup = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetHandlerRegistry WeaponLookup
    {
        private get
        {
            return weaponLookup;
        }

        set
        {
            weaponLookup = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetingService AimingRules
    {
        private get
        {
            return aimingRules;
        }

        set
        {
            aimingRules = value;
        }
    }

    [Svelto.IoC.Inject]
    internal RigidbodyLocator RigidbodyLocator
    {
        private get
        {
            return rigidbodyLocator;
        }

        set
        {
            rigidbodyLocator = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TargetLinkIndex TargetRules
    {
        private get
        {
            return targetRules;
        }

        set
        {
            targetRules = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ProjectileDispatcher ShotDispatcher
    {
        private get
        {
            return shotDispatcher;
        }

        set
        {
            shotDispatcher = value;
        }
    }

    public void FireWeapon(Simulation.Hardware.Weapons.TargetType targetType, HitTarget hitTarget, bool applyImpulse, ItemDescriptor itemDescriptor, int shooterId, UnityEngine.Vector3 hitOffset, UnityEngine.Vector3 direction, int hitValue)
    {
        // An unlinked target id returns at once, before any other lookup.
        if (!TargetRules.HasLink(targetType, hitTarget.targetId))
        {
            return;
        }

        // The shooter is always resolved as a Player, whatever targetType is.
        int shooterIndex = TargetRules.GetValue(Simulation.Hardware.Weapons.TargetType.Player, shooterId);
        bool shooterDead = AimingRules.IsDead(Simulation.Hardware.Weapons.TargetType.Player, shooterIndex);
        int targetIndex = TargetRules.GetValue(targetType, hitTarget.targetId);
        bool targetInactive = !TargetLookup.IsActive(targetType, targetIndex);
        // The hit goes ahead only when both conditions pass, so the shooterDead passed on to
        // ApplyHit is always false.
        if (!shooterDead && !targetInactive)
        {
            try
            {
                CubeWorld cubeWorld = WeaponLookup.Get(targetType, hitTarget.targetId);
                UnityEngine.Rigidbody targetRigidbody = RigidbodyLocator.GetRigidbody(targetType, hitTarget.targetId);
                ApplyHit(hitTarget, applyImpulse, shooterDead, itemDescriptor, shooterId, shooterIndex, ref hitOffset, ref direction, cubeWorld, targetRigidbody, targetType, hitValue);
            }
            catch (System.Exception exception)
            {
                Utility.Console.LogException(exception);
            }
        }
    }

    private void ApplyHit(HitTarget hitTarget, bool applyImpulse, bool shooterDead, ItemDescriptor itemDescriptor, int shooterId, int shooterIndex, ref UnityEngine.Vector3 hitOffset, ref UnityEngine.Vector3 direction, CubeWorld cubeWorld, UnityEngine.Rigidbody targetRigidbody, Simulation.Hardware.Weapons.TargetType targetType, int hitValue)
    {
        CubeCell cell = cubeWorld.GetCubeEntry(hitTarget.gridLocation);
        bool cellHasHealth = false;
        // A missing cell counts as having no health.
        if (cell != null)
        {
            cellHasHealth = cell.GetBlock().health > 0;
        }

        UnityEngine.Rigidbody body = RigidbodyLocator.GetRigidbody(targetType, hitTarget.targetId);
        // The grid location becomes a local position that is rotated and moved by the target body.
        // hitOffset is then added in world space without rotation.
        UnityEngine.Vector3 hitPosition = body.position + body.rotation * GridConversion.ByteToWorldPosition(hitTarget.gridLocation, targetType) + hitOffset;
        UnityEngine.Quaternion hitRotation = UnityEngine.Quaternion.LookRotation(direction);
        // isEnemy depends only on the shooter's ally status, and the friendly flag in HitInfo is
        // its opposite.
        bool isEnemy = !AimingRules.IsAlly(Simulation.Hardware.Weapons.TargetType.Player, shooterIndex);
        HitInfo hitInfo = new HitInfo(targetType, itemDescriptor, isEnemy, true, false, hitPosition, hitRotation, direction, cellHasHealth, applyImpulse, shooterDead, !isEnemy, body, hitValue, true, false);
        ShotDispatcher.Dispatch(ref hitInfo);
        // The impulse follows the dispatch. It points along the negated shot direction at the hit
        // position, with a size equal to the direction's length, so a unit direction gives a
        // magnitude of 1.
        if (applyImpulse)
        {
            ApplyImpulse(body, -direction, hitPosition);
        }
    }

    private void ApplyImpulse(UnityEngine.Rigidbody body, UnityEngine.Vector3 force, UnityEngine.Vector3 position)
    {
        ImpulseCommand command = new ImpulseCommand(body, force, force.magnitude, position);
        command.Execute();
    }

    private ActiveTargetChecker targetLookup;
    private TargetHandlerRegistry weaponLookup;
    private TargetingService aimingRules;
    private RigidbodyLocator rigidbodyLocator;
    private TargetLinkIndex targetRules;
    private ProjectileDispatcher shotDispatcher;
}
