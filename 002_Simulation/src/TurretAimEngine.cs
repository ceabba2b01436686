/*
 * Aims turret weapons at their targets on every tick. Add stores each weapon node, sets its
 * raycast range and records the base local rotations of its transforms; Tick filters the nodes and
 * picks a target point for each one. DoRotation then runs three steps that share the node's
 * TurretAimState: a mount-specific routine stores clamped target angles,
 * ApplyGlobalSpeedConstraints moves the current angles toward them by at most one frame's step,
 * and ApplyRotations resets the transforms and applies the current angles. State angles are in
 * radians; limits are in degrees.
 */
using System;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class TurretAimEngine : IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>, ITickable
{
    /// <summary>
    /// Written only through the nodesDB setter and read in Tick to find each machine's stun node,
    /// so it must be set before the first Tick.
    /// </summary>
    private IEngineNodeDB _nodesDB;
    private FasterList<WeaponNode5> _nodes = new FasterList<WeaponNode5>(100);

    #region properties
    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    public IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }
    #endregion

    #region API  
    /// <summary>
    /// Add and Remove cast incoming nodes with as and use them without a null check, so they rely
    /// on receiving only this type.
    /// </summary>
    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(WeaponNode5) };
    }

    public void Add(INode item)
    {
        WeaponNode5 node = item as WeaponNode5;
        _nodes.Add(node);
        node._weaponRaycast.GetWeaponRaycast().SetMaxRange(node._weaponStats.maxRange);
        TurretAimState state = node._rotationAvoidingState;
        TurretTransforms transforms = node._rotationTransforms;

        // These base rotations are the zero pose: ApplyRotations restores them every tick before
        // rotating, so current angles are absolute and never pile up on the transforms.
        state.SetBaseRotation(transforms.GetAzimuthTransform().localRotation);
        if (transforms.GetElevationTransform() != null)
            state.SetBaseElevationRotation(transforms.GetElevationTransform().localRotation);
    }

    public void Remove(INode item)
    {
        WeaponNode5 node = item as WeaponNode5;
        _nodes.UnorderredRemove(node);
    }
    #endregion

    #region CalculateRotation
    public void Tick(float deltaSec)
    {
        // A node is aimed only when its machine has a stun node, aiming is enabled, it has a
        // target, it is on screen or its owner is visible, and it is not stunned; otherwise this
        // engine leaves its transforms untouched that tick.
        for (int index = 0; index < _nodes.Count; ++index)
        {
            WeaponNode5 node = _nodes[index];
            MachineStunNode stunNode;
            if (!GetNodesDB().QueryNode(node._ownerInfo.GetMachineId(), out stunNode))
                continue;
            if (!node._controlSettings.IsAimingDisabled() && node._target.HasTarget())
            {
                if (!node._weaponState.offScreen || node._ownerInfo.IsVisible())
                {
                    if (!stunNode.stunComponent.stunned)
                    {
                        Vector3 targetPosToRotateTo = Vector3.zero;
                        // Normal aiming follows the raycast aim point and records the raycast
                        // target point as the last known position; while avoiding a collision, the
                        // avoiding position is used for both.
                        if (!node._rotationAvoidingState.IsRotationAvoidingCollision())
                        {
                            WeaponRaycast weaponRaycast = node._weaponRaycast.GetWeaponRaycast();
                            weaponRaycast.SetMaxRange(node._weaponStats.maxRange);
                            targetPosToRotateTo = weaponRaycast.aimPoint;
                            node._rotationAvoidingState.SetLastKnownTargetPos(weaponRaycast.targetPoint);
                        }
                        else
                        {
                            targetPosToRotateTo = node._rotationAvoidingState.GetAvoidingTargetPos();
                            node._rotationAvoidingState.SetLastKnownTargetPos(targetPosToRotateTo);
                        }
                        DoRotation(node, targetPosToRotateTo);
                    }
                }
            }
        }
    }

    private void DoRotation(WeaponNode5 node, Vector3 worldTargetPos)
    {
        TurretAimState state;
        TurretTransforms transforms;
        TurretLimits limits;

        // Mount modes other than None and MountHorizontal skip the angle update: the targets from
        // earlier ticks remain and both limit flags stay false, but speed limiting and rotation
        // still run.
        MountMode mountMode = node._mountMode.GetMountMode();

        transforms = node._rotationTransforms;
        limits = node._rotationConstraint;
        state = node._rotationAvoidingState;

        Transform myTransform = node._transform.T;

        bool azimuthLimitViol, elevationLimitViol;
        // Read before any rotation so ApplyGlobalSpeedConstraints can cancel the machine's own yaw
        // for this frame.
        Vector3 angularVelocity = node._visual.rb.angularVelocity;

        float rotationRate = node._rotationSpeedData.GetRotationSpeed();
        state.SetIsRotationChanging(false);
        state.SetRotationSpeedLimited(false);
        azimuthLimitViol = false;
        elevationLimitViol = false;

        if (mountMode == MountMode.None)
        {
            //points to and rotate the object to the target
            RotateToTargetObject(worldTargetPos, rotationRate, myTransform, transforms, limits, state, out azimuthLimitViol, out elevationLimitViol);
        }
        else if (mountMode == MountMode.MountHorizontal)
        {
            RotateForMountHorizontalSetup(worldTargetPos, rotationRate, myTransform, transforms, limits, state, out azimuthLimitViol, out elevationLimitViol);
        }

        ApplyGlobalSpeedConstraints(rotationRate, limits, state, azimuthLimitViol, elevationLimitViol, angularVelocity.y);

        ApplyRotations(transforms, state, worldTargetPos);
    }

    private void RotateToTargetObject(
        Vector3 worldTargetPos,
        float rotationRate,
        Transform myTransform,
        TurretTransforms transforms,
        TurretLimits limits,
        TurretAimState state,
        out bool azimuthLimitViol,
        out bool elevationLimitViol
        )
    {
        float deltaTime;
        Vector3 target = Vector3.zero;

        float azimuth, elevation;
        Vector3 elevationTarget;

        // The offset is measured from the elevation pivot when one exists, otherwise from the
        // turret transform, and is then turned into the turret's local frame.
        Vector3 myTransformTargettingWorldPos = worldTargetPos - (transforms.GetElevationTransform() != null ? transforms.GetElevationTransform().position : myTransform.position);

        Quaternion myInverseRotation = Quaternion.Inverse(myTransform.rotation);

        target = myInverseRotation * myTransformTargettingWorldPos;

        // The largest angle the turret may turn this frame, in radians; for example, 90 degrees
        // per second at 0.02 s gives 1.8 degrees, about 0.0314 rad.
        deltaTime = rotationRate * Time.deltaTime * Mathf.Deg2Rad;
        azimuthLimitViol = false;
        elevationLimitViol = false;

        if (transforms.GetAzimuthTransform() != null)
        {
            // Azimuth is the angle between forward and the target projected onto the local
            // horizontal plane, signed by its right component. Local (1, 0, 1) gives a dot of
            // 0.707, acos 0.785 and sign +1, so +0.785 rad.
            Vector3 targetHorizontallyFlattened = target;
            targetHorizontallyFlattened.y = 0;
            targetHorizontallyFlattened.Normalize();

            float azimuthSign = Vector3.Dot(targetHorizontallyFlattened, Vector3.right);
            // Math.Sign returns 0 for a zero component, so a target straight ahead or straight
            // behind gives azimuth 0.
            azimuthSign = Math.Sign(azimuthSign);

            float dot = Vector3.Dot(targetHorizontallyFlattened, Vector3.forward);

            // Rounding can push the dot of two unit vectors just past ±1, where Acos returns NaN.
            dot = Mathf.Clamp(dot, -1f, 1f);
            azimuth = Mathf.Acos(dot) * azimuthSign;

            float radAvailableRotationAngleMin = limits.GetMinAzimuth() * Mathf.Deg2Rad;
            float radAvailableRotationAngleMax = limits.GetMaxAzimuth() * Mathf.Deg2Rad;

            float deltaRotAzimuth = Mathf.Abs(azimuth - state.GetCurrentAzimuth());
            // Marks the turret as still turning when the unclamped target is more than one frame's
            // step away from the current angle.
            bool bigAngleDevi = deltaRotAzimuth > deltaTime;
            state.SetIsRotationChanging(state.GetIsRotationChanging() | bigAngleDevi);
            // A target exactly at the maximum already counts as a violation; a target exactly at
            // the minimum does not.
            azimuthLimitViol |= azimuth < radAvailableRotationAngleMin || azimuth >= radAvailableRotationAngleMax;
            azimuth = Mathf.Clamp(azimuth, radAvailableRotationAngleMin, radAvailableRotationAngleMax);
            state.SetTargetAzimuth(azimuth);
        }

        if (transforms.GetElevationTransform() != null)
        {
            elevationTarget = target;

            Vector3 flattenedTarget = elevationTarget;
            flattenedTarget.y = 0;
            flattenedTarget.Normalize();
            elevationTarget.Normalize();

            // Elevation is the angle between the target direction and its horizontal projection,
            // signed by the up component; local (0, 1, 1) gives acos(0.707) = 0.785 rad upward.
            float elevationSign = Vector3.Dot(Vector3.up, elevationTarget);
            elevationSign = Mathf.Sign(elevationSign);

            float dot = Vector3.Dot(elevationTarget, flattenedTarget);
            dot = Mathf.Clamp(dot, -1f, 1f);
            elevation = Mathf.Acos(dot) * elevationSign;

            float radAvailableRotationAngleMin = limits.GetMinElevation() * Mathf.Deg2Rad;
            float radAvailableRotationAngleMax = limits.GetMaxElevation() * Mathf.Deg2Rad;

            // Stored elevations are negated below, so the new angle is negated before it is
            // compared with the current one.
            float deltaRotElevation = Mathf.Abs(-elevation - state.GetCurrentElevation());
            bool bigAngleDevi = deltaRotElevation > deltaTime;
            state.SetIsRotationChanging(state.GetIsRotationChanging() | bigAngleDevi);
            elevationLimitViol |= elevation < radAvailableRotationAngleMin || elevation >= radAvailableRotationAngleMax;
            elevation = Mathf.Clamp(elevation, radAvailableRotationAngleMin, radAvailableRotationAngleMax);
            // Limits are checked on the upward-positive angle; the stored value is negated because
            // a positive Unity rotation about the right axis tilts forward downward.
            elevation *= -1;
            state.SetTargetElevation(elevation);
        }
    }

    private void RotateForMountHorizontalSetup(
        Vector3 worldTargetPos,
        float rotationRate,
        Transform myTransform,
        TurretTransforms transforms,
        TurretLimits limits,
        TurretAimState state,
        out bool azimuthLimitViol,
        out bool elevationLimitViol
        )
    {
        float deltaTime;
        Vector3 target = Vector3.zero;

        float azimuth, elevation;

        Vector3 worldToLocalPos = worldTargetPos - (transforms.GetElevationTransform() != null ? transforms.GetElevationTransform().position : myTransform.position);

        Quaternion myInverseRotation = Quaternion.Inverse(myTransform.rotation);

        target = myInverseRotation * worldToLocalPos;

        azimuthLimitViol = false;
        elevationLimitViol = false;
        deltaTime = rotationRate * Time.deltaTime * Mathf.Deg2Rad;
        if (transforms.GetAzimuthTransform() != null)
        {
            // For horizontal mounts, azimuth is a roll about local forward: the target is
            // projected onto the local x-y plane and measured against its y-only part; local (1,
            // 1, 0) gives 45 degrees with sign -1, so -45.
            Vector3 targetFlattened = target;
            targetFlattened.z = 0;
            targetFlattened.Normalize();
            Vector3 flattenedAzimuthAxesTarget = targetFlattened;
            flattenedAzimuthAxesTarget.x = 0;
            flattenedAzimuthAxesTarget.Normalize();

            azimuth = Vector3.Angle(targetFlattened, flattenedAzimuthAxesTarget);

            float azimuthSign = Vector3.Dot(targetFlattened, Vector3.right);
            azimuthSign = Mathf.Sign(azimuthSign) * -1f;

            // Vector3.Angle returns degrees, so the unsigned angle is converted to radians for
            // this comparison.
            float deltaRotAzimuth = Mathf.Abs(azimuth * Mathf.Deg2Rad - state.GetCurrentAzimuth());
            bool bigAngleDevi = deltaRotAzimuth > deltaTime;
            state.SetIsRotationChanging(state.GetIsRotationChanging() | bigAngleDevi);

            float res = azimuth * azimuthSign;
            // Here the limits are compared in degrees, and the value is converted to radians only
            // after clamping.
            azimuthLimitViol |= res < limits.GetMinAzimuth() || res >= limits.GetMaxAzimuth();
            azimuth = Mathf.Clamp(res, limits.GetMinAzimuth(), limits.GetMaxAzimuth());
            azimuth *= Mathf.Deg2Rad;
            state.SetTargetAzimuth(azimuth);
        }

        if (transforms.GetElevationTransform() != null)
        {
            Vector3 targetFlattened = target;
            targetFlattened.Normalize();
            // Elevation is the angle between the target and its projection onto the plane
            // perpendicular to forward, signed against the forward component; a target lying in
            // the x-y plane gives 0.
            Vector3 flattenedTarget = Vector3.ProjectOnPlane(targetFlattened, Vector3.forward);
            flattenedTarget.Normalize();

            elevation = Vector3.Angle(targetFlattened, flattenedTarget);

            float elevationSign = Vector3.Dot(targetFlattened, Vector3.forward);
            elevationSign = Mathf.Sign(elevationSign) * -1;

            float deltaRotAlevation = Mathf.Abs(elevation * Mathf.Deg2Rad - state.GetCurrentElevation());
            bool bigAngleDevi = deltaRotAlevation > deltaTime;
            state.SetIsRotationChanging(state.GetIsRotationChanging() | bigAngleDevi);

            float res = elevation * elevationSign;
            elevationLimitViol |= res < limits.GetMinElevation() || res >= limits.GetMaxElevation();
            elevation = Mathf.Clamp(res, limits.GetMinElevation(), limits.GetMaxElevation());
            elevation *= Mathf.Deg2Rad;
            state.SetTargetElevation(elevation);
        }
    }

    private void ApplyGlobalSpeedConstraints(float rotationRate, TurretLimits limits,
                                                            TurretAimState state, bool azimuthLimitViol, bool elevationLimitViol, float currentAzimuthAngularVelocity)
    {
        float deltaTimeRate = rotationRate * Time.deltaTime * Mathf.Deg2Rad;
        // ±2π following the target's sign; Mathf.Sign treats 0 as positive.
        float fullTurnAzimuth = 2 * Mathf.PI * Mathf.Sign(state.GetTargetAzimuth());
        float fullTurnElevation = 2 * Mathf.PI * Mathf.Sign(state.GetTargetElevation());
        // Limit ranges wider than 359 degrees are treated as continuous, which lets the turret
        // take the shorter way round.
        bool fullRangeAzimuth = limits.GetMaxAzimuth() - limits.GetMinAzimuth() > 359f;
        bool fullRangeElevation = limits.GetMaxElevation() - limits.GetMinElevation() > 359f;

        // Subtracts the machine's yaw for this frame (angularVelocity is in radians per second),
        // so the turret keeps its world heading while the body turns.
        state.SetCurrentAzimuth(state.GetCurrentAzimuth() - currentAzimuthAngularVelocity * Time.deltaTime);

        float deltaRotAzimuth = state.GetTargetAzimuth() - state.GetCurrentAzimuth();
        if (fullRangeAzimuth)
        {
            //check here for the complement angles to make them as valid to the cyclic angles
            fullTurnAzimuth = state.GetTargetAzimuth() - fullTurnAzimuth - state.GetCurrentAzimuth();
            // Example: target 3.0, current -3.0; the direct delta is 6.0, the alternative is 3.0 -
            // 6.283 + 3.0 = -0.283, which is shorter and is used.
            if (Mathf.Abs(fullTurnAzimuth) < Mathf.Abs(deltaRotAzimuth))
                deltaRotAzimuth = fullTurnAzimuth;
        }

        // The step is capped at one frame's rate, so -0.283 with a 0.0314 cap becomes -0.0314, and
        // the speed-limited flag is set.
        if (deltaRotAzimuth < -deltaTimeRate || deltaRotAzimuth > deltaTimeRate)
        {
            deltaRotAzimuth = deltaTimeRate * Mathf.Sign(deltaRotAzimuth);
            state.SetRotationSpeedLimited(true);
        } 

        float deltaRotAlevation = state.GetTargetElevation() - state.GetCurrentElevation();
        if (fullRangeElevation)
        {
            //check here for the complement angles to make them as valid to the cyclic angles
            fullTurnElevation = state.GetTargetElevation() - fullTurnElevation - state.GetCurrentElevation();
            if (Mathf.Abs(fullTurnElevation) < Mathf.Abs(deltaRotAlevation))
                deltaRotAlevation = fullTurnElevation;
        }

        if (deltaRotAlevation < -deltaTimeRate || deltaRotAlevation > deltaTimeRate)
        {
            deltaRotAlevation = deltaTimeRate * Mathf.Sign(deltaRotAlevation);
            state.SetRotationSpeedLimited(true);
        }

        // The squared angular speed in degrees per second: a 0.0314 rad azimuth step in 0.02 s
        // gives (1.571)² × 57.3² ≈ 8100, which is 90².
        state.SetCurrentTheoreticalSpeed((deltaRotAzimuth * deltaRotAzimuth + deltaRotAlevation * deltaRotAlevation)
                                                                / (Time.deltaTime * Time.deltaTime) * Mathf.Rad2Deg * Mathf.Rad2Deg);

        //apply them
        state.SetCurrentAzimuth(state.GetCurrentAzimuth() + deltaRotAzimuth);
        state.SetCurrentElevation(state.GetCurrentElevation() + deltaRotAlevation);


        // A single 2π shift folds the angle back into [-π, π]; for example, 3.2 becomes -3.083.
        if (Mathf.Abs(state.GetCurrentAzimuth()) > Mathf.PI)
        {
            state.SetCurrentAzimuth(state.GetCurrentAzimuth() - 2 * Mathf.PI * Mathf.Sign(state.GetCurrentAzimuth()));
        }

        if (Mathf.Abs(state.GetCurrentElevation()) > Mathf.PI)
        {
            state.SetCurrentElevation(state.GetCurrentElevation() - 2 * Mathf.PI * Mathf.Sign(state.GetCurrentElevation()));
        }

        // An axis counts as stuck when it moved less than 0.001 rad this tick while its target had
        // been clamped at a limit.
        bool azimuthChanging = Mathf.Abs(deltaRotAzimuth) > 0.001f;
        bool elevationChanging = Mathf.Abs(deltaRotAlevation) > 0.001f;
        bool restingViol = (!azimuthChanging && azimuthLimitViol) || (!elevationChanging && elevationLimitViol);
        state.SetIsStuckAtLimit(restingViol);
    }

    private void ApplyRotations(TurretTransforms transforms, TurretAimState state, Vector3 worldTargetPos)
    {
        // Restoring the base pose first makes the rotations below absolute instead of adding to
        // the previous tick's.
        if (transforms.GetAzimuthTransform() != null)
            transforms.GetAzimuthTransform().localRotation = state.GetBaseRotation();
        if (transforms.GetElevationTransform() != null)
            transforms.GetElevationTransform().localRotation = state.GetBaseElevationRotation();
        if (transforms.GetSecondaryElevationTransform() != null)
            transforms.GetSecondaryElevationTransform().localRotation = state.GetBaseElevationRotation();

        // Turns about the azimuth transform's own up axis in world space, with radians converted
        // to degrees.
        if (transforms.GetAzimuthTransform() != null)
            transforms.GetAzimuthTransform().Rotate(transforms.GetAzimuthTransform().up, state.GetCurrentAzimuth() * Mathf.Rad2Deg, Space.World);

        if (transforms.GetElevationTransform() != null)
        {
            Vector3 rotationAxis;
            float zeroRot;
            Transform vertTransform = transforms.GetElevationTransform();
            Transform secondaryTransform = transforms.GetSecondaryElevationTransform();
            float vertRot = state.GetCurrentElevation() * Mathf.Rad2Deg;

            rotationAxis = transforms.GetElevationTransform().right;

            //with a secondary transform, positive elevation goes to it and the rest to the main one
            if (secondaryTransform != null)
            {
                zeroRot = 0;
                float mainRot, secondaryRot;
                // Example: -20 degrees goes wholly to the main transform and +15 degrees wholly to
                // the secondary; the other transform gets 0.
                if (vertRot > zeroRot)
                {
                    mainRot = zeroRot;
                    secondaryRot = vertRot;
                }
                else
                {
                    mainRot = vertRot;
                    secondaryRot = zeroRot;
                }

                vertTransform.Rotate(rotationAxis, mainRot, Space.World);
                secondaryTransform.Rotate(rotationAxis, secondaryRot, Space.World);
            }
            else
            {
                vertTransform.Rotate(rotationAxis, vertRot, Space.World);
            }
        }
    }
    #endregion
}
