/// <summary>
/// Applies thruster forces to the rigidbodies of WeaponNode3 nodes and switches their particle
/// effects on and off. Tick runs every frame: it rebuilds sideFaceCounts, sets each node's
/// input-active flag from the cube input, and then starts or stops the node's particles.
/// PhysicsTick runs on the physics step and reads those flags. When SteeringState.IsFollowingTarget
/// is true, local nodes sum directional, turn and tilt contributions and apply them under one cap;
/// otherwise a node with active input pushes along its own forward. PhysicsTick writes
/// effects.forceApplied, and the next Tick reads it to decide the particles. SlopeProjector,
/// SteeringState and nodesDB must be assigned before either tick runs, or the calls on them throw
/// NullReferenceException.
/// </summary>
internal sealed class CubeMovementEngine : Svelto.ECS.IEngine, Svelto.ECS.IQueryableNodeEngine, Svelto.Ticker.IPhysicallyTickable, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase {
    private SlopeProjector slopeProjector;

    private CubeDataProvider steeringState;

    private Svelto.ECS.IEngineNodeDB nodesDb;

    /// <summary>
    /// Maps a machine id to how many of its nodes have a Left or Right thrust direction and are not
    /// in cooldown. Tick clears it and rebuilds it every frame. A machine with no such nodes still
    /// gets an entry of 0.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> sideFaceCounts;

    public CubeMovementEngine() {
        sideFaceCounts = new System.Collections.Generic.Dictionary<int, int>();
    }

    /// <summary>
    /// Pushes only nodes that pass every gate: a MachineStunNode exists for the machine, the node
    /// is not off screen, not in cooldown and not stunned, it has a rigidbody, it is local or
    /// passes __n81487d3761a6f530519c35fa, and its transform is enabled. A node that fails a gate
    /// keeps whatever forceApplied value it already had.
    /// </summary>
    void Svelto.Ticker.IPhysicallyTickable.PhysicsTick(float deltaSec) {
        Svelto.DataStructures.FasterReadOnlyListCast<Svelto.ECS.INode, WeaponNode3> nodes = this.GetNodesDB().QueryNodes<WeaponNode3>();
        for (int i = 0; i < nodes.Count; i++) {
            WeaponNode3 inertialMoveNode = nodes[i];
            MachineStunNode humanDataNode;
            // The QueryNode call comes first, so humanDataNode is read only after the lookup
            // succeeds.
            if (this.GetNodesDB().QueryNode<MachineStunNode>(inertialMoveNode.identity.GetMachineId(), out humanDataNode) && !inertialMoveNode.input.offScreen && !inertialMoveNode.cooldown.value && !humanDataNode.stunComponent.stunned && inertialMoveNode.drive.rb != null) {
                if (inertialMoveNode.identity.IsLocal() || inertialMoveNode.identity.__n81487d3761a6f530519c35fa()) {
                    if (inertialMoveNode.transform.isEnabled) {
                        // Only local nodes take the following-target path. Other qualifying nodes
                        // fall through to the input-active path even while following a target.
                        if (this.SteeringState.IsFollowingTarget() && inertialMoveNode.identity.IsLocal()) {
                            this.ApplyNetworkSupplyForce(inertialMoveNode, deltaSec);
                        } else {
                            if (inertialMoveNode.visibility.IsInputActive()) {
                                // Passing 1 as the step means this forward force is not scaled by
                                // the physics delta.
                                this.ApplyLocalPlayerSupplyForce(inertialMoveNode, 1f);
                            } else {
                                // With no active input the node reports no force this step.
                                inertialMoveNode.effects.forceApplied = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Filled by Svelto IoC injection. The getter is private, so only this engine reads it.
    /// </summary>
    [Svelto.IoC.Inject]
    internal SlopeProjector SlopeProjector {
        private get {
            return this.slopeProjector;
        }
        set {
            this.slopeProjector = value;
        }
    }

    /// <summary>
    /// Injected the same way. Every steering query in this class (basis vectors, angles, tilt,
    /// camera mode) goes through this provider.
    /// </summary>
    [Svelto.IoC.Inject]
    internal CubeDataProvider SteeringState {
        private get {
            return this.steeringState;
        }
        set {
            this.steeringState = value;
        }
    }

    public void Tick(float deltaSec) {
        Svelto.DataStructures.FasterReadOnlyListCast<Svelto.ECS.INode, WeaponNode3> nodes = this.GetNodesDB().QueryNodes<WeaponNode3>();
        // Clearing first keeps counts from piling up across frames.
        this.sideFaceCounts.Clear();
        for (int i = 0; i < nodes.Count; i++) {
            WeaponNode3 inertialMoveNode = nodes[i];
            if (!this.sideFaceCounts.ContainsKey(inertialMoveNode.identity.GetMachineId())) {
                this.sideFaceCounts.Add(inertialMoveNode.identity.GetMachineId(), 0);
            }
            // Only non-cooldown nodes whose thrust face is Left or Right increment their machine's
            // count.
            if (!inertialMoveNode.cooldown.value && (inertialMoveNode.ammunition.GetThrustDirection() == CubeFace.Left || inertialMoveNode.ammunition.GetThrustDirection() == CubeFace.Right)) {
                int count = this.sideFaceCounts[inertialMoveNode.identity.GetMachineId()];
                this.sideFaceCounts[inertialMoveNode.identity.GetMachineId()] = count + 1;
            }
            MachineStunNode humanDataNode;
            // If the machine has no MachineStunNode, the node's input flag and particles are left
            // exactly as they were.
            if (this.GetNodesDB().QueryNode<MachineStunNode>(inertialMoveNode.identity.GetMachineId(), out humanDataNode)) {
                if (!inertialMoveNode.input.offScreen && !humanDataNode.stunComponent.stunned) {
                    // Both branches overwrite the flag from the thrust face with
                    // shouldApplyTransform set to true. The local-game-mode branch also ORs in
                    // strafe input.
                    if (!this.SteeringState.IsFollowingTarget()) {
                        this.EnableInputsAndBoosterForLocalGameMode(inertialMoveNode);
                    } else {
                        this.EnableInputsAndBoosterForNetworkedDevice(inertialMoveNode, inertialMoveNode.ammunition.GetThrustDirection(), true);
                    }
                    // Particle state depends on the flags just set and on forceApplied from the
                    // latest physics step.
                    this.EnableVisualEffects(inertialMoveNode);
                } else {
                    this.DisableVisualEffects(inertialMoveNode);
                }
            }
        }
    }

    private void ApplyNetworkSupplyForce(WeaponNode3 inertialMoveNode, float deltaSec) {
        // Cleared first. Only ApplyAdditionalForceToRB sets it back to true, when the applied
        // force is large enough.
        inertialMoveNode.effects.forceApplied = false;
        UnityEngine.Vector3 additionalForce;
        additionalForce = UnityEngine.Vector3.zero;
        CubeInput customCubeInput;
        customCubeInput = inertialMoveNode.weaponData.GetCubeInput();
        UnityEngine.Vector3 inputVector;
        inputVector = UnityEngine.Vector3.zero;
        // Builds the request vector: x is forward/back, y is up/down, z is right/left, each -1, 0
        // or 1. Opposite keys cancel out; for example, Forward plus Back gives x = 0.
        if (customCubeInput.Forward) {
            inputVector.x += 1f;
        }
        if (customCubeInput.Back) {
            inputVector.x += -1f;
        }
        if (customCubeInput.Up) {
            inputVector.y += 1f;
        }
        if (customCubeInput.Down) {
            inputVector.y += -1f;
        }
        if (customCubeInput.Right) {
            inputVector.z += 1f;
        }
        if (customCubeInput.Left) {
            inputVector.z += -1f;
        }

        UnityEngine.Vector3 chairForward;
        chairForward = this.SteeringState.GetForward();

        UnityEngine.Vector3 chairRight;
        chairRight = this.SteeringState.GetRight();

        float chairAngle;
        chairAngle = this.SteeringState.GetYAxisRotation();

        SteeringNode customCubeInputNode;
        // When the machine's SteeringNode has ajdu.customAngleUsed, ajdu.angleToStraight replaces
        // the chair angle. The forward/right basis is rotated about the rigidbody's up by the
        // negated difference from the steering rotation. For example, a rotation of 10 and an
        // angleToStraight of 30 turn the basis by -20 degrees. The analog ajdv values then replace
        // x and z, while y keeps the button value.
        if (this.GetNodesDB().QueryNode<SteeringNode>(inertialMoveNode.identity.GetMachineId(), out customCubeInputNode) && customCubeInputNode.ajdu.customAngleUsed) {
            chairAngle = customCubeInputNode.ajdu.angleToStraight;
            float diffAngle;
            UnityEngine.Quaternion chairDiffRotation;
            diffAngle = chairAngle - this.SteeringState.GetYAxisRotation();
            chairDiffRotation = UnityEngine.Quaternion.AngleAxis(-diffAngle, inertialMoveNode.drive.rb.transform.up);
            chairForward = chairDiffRotation * chairForward;
            chairRight = chairDiffRotation * chairRight;
            inputVector.x = customCubeInputNode.ajdv.forwardInput;
            inputVector.z = customCubeInputNode.ajdv.strafingInput;
        }

        // Every contribution is summed before a single application, so the cap in
        // ApplyAdditionalForceToRB limits the total, not each part.
        additionalForce += this.ApplyPrimaryDirectionalForces(inertialMoveNode, inputVector, chairForward, chairRight);
        additionalForce += this.ApplyTriggerTurnDampingForce(inertialMoveNode, chairAngle);

        // Tilt damping and freefall damping run only while the camera can rotate.
        // DampenGenericFreefall adds torque directly instead of returning a force.
        if (this.SteeringState.CanRotateCamera()) {
            additionalForce += this.ApplyStunDampingForce(inertialMoveNode, deltaSec);

            this.DampenGenericFreefall(inertialMoveNode);
        }

        this.ApplyAdditionalForceToRB(inertialMoveNode, additionalForce);
    }

    /// <summary>
    /// additionalForceScale = Clamp01(maxCarryMass / mass) * max velocity, a speed ceiling that
    /// shrinks once mass exceeds carry capacity. For example, 50 / 100 * 20 = 10. The forward
    /// speed, clamped to 0..10 (so backward motion counts as 0), is eased with SharpInverseSquare
    /// against that ceiling. The result scales the full forward force together with
    /// diminishingReturnsValue[0].
    /// </summary>
    private void ApplyLocalPlayerSupplyForce(WeaponNode3 inertialMoveNode, float deltaSec) {
        inertialMoveNode.effects.forceApplied = false;

        UnityEngine.Rigidbody cubeRb;
        cubeRb = inertialMoveNode.drive.rb;
        UnityEngine.Transform cubeTransform;
        cubeTransform = inertialMoveNode.health.T;

        float additionalForceScale;
        additionalForceScale = UnityEngine.Mathf.Clamp01(inertialMoveNode.state.maxCarryMass / cubeRb.mass) * inertialMoveNode.owner.GetMaxVelocity();
        float forceDiminishingReturn;
        forceDiminishingReturn = EasingUtility.Evaluate(UnityEngine.Mathf.Clamp(UnityEngine.Vector3.Dot(cubeRb.velocity, cubeTransform.forward), 0f, additionalForceScale), additionalForceScale, InterpollationCurve.SharpInverseSquare);

        UnityEngine.Vector3 force;
        force = cubeTransform.forward * inertialMoveNode.heat.GetMaxForce() * forceDiminishingReturn * inertialMoveNode.combatEntity.diminishingReturnsValue[0];
        // The force passes through SlopeProjector.aamr with the thruster's height before it is
        // scaled and applied.
        force = this.SlopeProjector.aamr(force, cubeTransform.position.y);

        force *= deltaSec;

        UnityEngine.Debug.DrawRay(cubeTransform.position, force * 0.01f, UnityEngine.Color.green);
        // The threshold 0.01 on the squared magnitude means a force magnitude above 0.1.
        if (force.sqrMagnitude > 0.01f) {
            inertialMoveNode.effects.forceApplied = true;
        }
        // Applying the force at the thruster's position, not the centre of mass, also produces
        // torque on the body.
        cubeRb.AddForceAtPosition(force, cubeTransform.position);
    }

    /// <summary>
    /// Returns forward * max force, projected through aamr and multiplied by scale, without
    /// applying it. A scale of 0 gives a zero vector. Diminishing returns are left to
    /// ApplyAdditionalForceToRB, so they are applied once to the summed force.
    /// </summary>
    private UnityEngine.Vector3 CalculateForceAmount(WeaponNode3 inertialMoveNode, float scale) {
        UnityEngine.Transform cubeTransform;
        cubeTransform = inertialMoveNode.health.T;
        UnityEngine.Vector3 force;
        force = cubeTransform.forward * inertialMoveNode.heat.GetMaxForce();
        force = this.SlopeProjector.aamr(force, cubeTransform.position.y);
        force *= scale;
        UnityEngine.Debug.DrawRay(cubeTransform.position, force * 0.01f, UnityEngine.Color.green);
        return force;
    }

    /// <summary>
    /// Caps the summed force at the thruster's max force, keeping its direction. For example, a sum
    /// of 1.6 * max becomes exactly max. It then applies the same speed-based easing and
    /// diminishing return as ApplyLocalPlayerSupplyForce. A zero sum stays zero and leaves
    /// forceApplied false.
    /// </summary>
    private void ApplyAdditionalForceToRB(WeaponNode3 inertialMoveNode, UnityEngine.Vector3 force) {
        UnityEngine.Rigidbody cubeRb = inertialMoveNode.drive.rb;
        float maxForce;
        UnityEngine.Transform cubeTransform = inertialMoveNode.health.T;
        float additionalForceScale = UnityEngine.Mathf.Clamp01(inertialMoveNode.state.maxCarryMass / cubeRb.mass) * inertialMoveNode.owner.GetMaxVelocity();
        float forceDiminishingReturn = EasingUtility.Evaluate(UnityEngine.Mathf.Clamp(UnityEngine.Vector3.Dot(cubeRb.velocity, cubeTransform.forward), 0f, additionalForceScale), additionalForceScale, InterpollationCurve.SharpInverseSquare);
        UnityEngine.Vector3 force2 = force.normalized;
        float sqrMagnitude = force.sqrMagnitude;
        maxForce = inertialMoveNode.heat.GetMaxForce();
        if (sqrMagnitude > maxForce * maxForce) {
            force = force2 * maxForce;
        }

        force *= forceDiminishingReturn * inertialMoveNode.combatEntity.diminishingReturnsValue[0];
        cubeRb.AddForceAtPosition(force, cubeTransform.position);
        if (force.sqrMagnitude > 0.01f) {
            inertialMoveNode.effects.forceApplied = true;
        }
    }

    /// <summary>
    /// Tests each input axis against a basis direction: x against chair forward, z against chair
    /// right, and y against SteeringState up (or world up when the camera cannot rotate). Only the
    /// sign of each input component matters here; an analog value of 0.3 acts like 1.
    /// </summary>
    private UnityEngine.Vector3 ApplyPrimaryDirectionalForces(WeaponNode3 inertialMoveNode, UnityEngine.Vector3 inputVector, UnityEngine.Vector3 chairForward, UnityEngine.Vector3 chairRight) {
        UnityEngine.Vector3 chairAdditionalForce;
        chairAdditionalForce = UnityEngine.Vector3.zero;

        UnityEngine.Vector3 cubeForward;
        cubeForward = inertialMoveNode.health.T.forward;
        chairAdditionalForce += this.ApplyAdditionalForceAtXAxis(inertialMoveNode, cubeForward, chairForward, inputVector.x > 0f, inputVector.x < 0f);
        chairAdditionalForce += this.ApplyAdditionalForceAtXAxis(inertialMoveNode, cubeForward, chairRight, inputVector.z > 0f, inputVector.z < 0f);

        if (this.SteeringState.CanRotateCamera()) {
            chairAdditionalForce += this.ApplyAdditionalForceAtXAxis(inertialMoveNode, cubeForward, this.SteeringState.GetUp(), inputVector.y > 0f, inputVector.y < 0f);
        } else {
            chairAdditionalForce += this.ApplyAdditionalForceAtXAxis(inertialMoveNode, cubeForward, UnityEngine.Vector3.up, inputVector.y > 0f, inputVector.y < 0f);
        }

        return chairAdditionalForce;
    }

    /// <summary>
    /// A thruster helps only if it points along the requested direction: positive input with a
    /// positive dot, or negative input with a negative dot. The force is scaled by |dot|. For
    /// example, a thruster 60 degrees off the wanted direction gives dot 0.5, so half force. A
    /// perpendicular thruster, or no input, adds nothing.
    /// </summary>
    private UnityEngine.Vector3 ApplyAdditionalForceAtXAxis(WeaponNode3 cubeNode, UnityEngine.Vector3 cubeForward, UnityEngine.Vector3 chairForwardAngles, bool xDim, bool negXDim) {
        UnityEngine.Vector3 additionalForce;
        additionalForce = UnityEngine.Vector3.zero;
        float dotResult;
        dotResult = UnityEngine.Vector3.Dot(chairForwardAngles, cubeForward);
        float absDotResult;
        absDotResult = UnityEngine.Mathf.Abs(dotResult);
        if ((xDim && dotResult > 0f) || (negXDim && dotResult < 0f)) {
            additionalForce += this.CalculateForceAmount(cubeNode, absDotResult);
        }
        return additionalForce;
    }

    /// <summary>
    /// Only Left or Right thrust thrusters take part, and only when
    /// IsRotationAboveThreshold(chairAngle, 1) holds. A positive angle fires Left thrusters and a
    /// negative angle fires Right ones.
    /// </summary>
    private UnityEngine.Vector3 ApplyTriggerTurnDampingForce(WeaponNode3 cubeNode, float chairAngle) {
        UnityEngine.Vector3 additionalForce;
        additionalForce = UnityEngine.Vector3.zero;
        float absAngle;
        absAngle = UnityEngine.Mathf.Abs(chairAngle);

        if (this.SteeringState.IsRotationAboveThreshold(chairAngle, 1f)) {
            if (cubeNode.ammunition.GetThrustDirection() == CubeFace.Left || cubeNode.ammunition.GetThrustDirection() == CubeFace.Right) {
                float dampingPercentage;
                // The expression works out to absAngle - 5, clamped to 0..1 on the next line. For
                // example, 5.4 gives 0.4, 7 gives 1, and anything at or below 5 gives 0.
                dampingPercentage = (absAngle - 5f) / 5f * 5f;
                dampingPercentage = UnityEngine.Mathf.Clamp01(dampingPercentage);
                if (chairAngle > 0f && cubeNode.ammunition.GetThrustDirection() == CubeFace.Left) {
                    additionalForce += this.CalculateForceAmount(cubeNode, dampingPercentage);
                } else {
                    if (chairAngle < 0f && cubeNode.ammunition.GetThrustDirection() == CubeFace.Right) {
                        additionalForce += this.CalculateForceAmount(cubeNode, dampingPercentage);
                    }
                }
            }
        }
        return additionalForce;
    }

    /// <summary>
    /// Runs only when |rotation percentage| exceeds 0.085, and only for Up/Down pitch thrusters. It
    /// aims for a local x angular velocity of -5 * tilt. The needed change per second is turned
    /// into torque through the world-space inertia tensor. Dividing by the distance from the centre
    /// of mass to the thruster turns that torque into a force.
    /// </summary>
    private UnityEngine.Vector3 ApplyStunDampingForce(WeaponNode3 cubeNode, float deltaSec) {
        UnityEngine.Vector3 additionalForce;
        additionalForce = UnityEngine.Vector3.zero;

        float absTilt = UnityEngine.Mathf.Abs(this.SteeringState.GetRotationPercentage());
        if (absTilt > 0.085f) {
            if (cubeNode.ammunition.GetPitchDirection() == CubeFace.Up || cubeNode.ammunition.GetPitchDirection() == CubeFace.Down) {
                UnityEngine.Rigidbody cubeRb;
                cubeRb = cubeNode.drive.rb;
                float tilt = this.SteeringState.GetRotationPercentage();
                float targetAngularVelocity = -5f * tilt;

                float angularVelX = cubeRb.transform.InverseTransformVector(cubeRb.angularVelocity).x;
                // For example, tilt 0.2 with no current spin gives a target of -1. With deltaSec
                // 0.02 the result is -50.
                float torqueScalar = (targetAngularVelocity - angularVelX) / deltaSec;
                UnityEngine.Vector3 desiredAngularVelocity = cubeRb.transform.right * torqueScalar;

                UnityEngine.Quaternion tensorQuaternion = cubeRb.transform.rotation * cubeRb.inertiaTensorRotation;
                UnityEngine.Vector3 totalRotationalForce = tensorQuaternion * UnityEngine.Vector3.Scale(cubeRb.inertiaTensor, UnityEngine.Quaternion.Inverse(tensorQuaternion) * desiredAngularVelocity);

                float distanceBetweenCOMandRotCenter = (cubeRb.worldCenterOfMass - cubeNode.health.T.position).magnitude;
                UnityEngine.Vector3 totalForce = totalRotationalForce / distanceBetweenCOMandRotCenter;
                float forceMagnitude = totalForce.magnitude;

                // The Up share is divided by config.GetIndex() and the Down share by
                // config.GetCount(). A zero count skips that direction. For example, a magnitude
                // of 300 split over 3 with max force 200 gives a scale of 0.5.
                int upPlayers = cubeNode.config.GetIndex();
                int downPlayers = cubeNode.config.GetCount();
                if (tilt > 0f && cubeNode.ammunition.GetPitchDirection() == CubeFace.Up && upPlayers > 0) {
                    forceMagnitude *= 1f / upPlayers;
                    float upScale = forceMagnitude / cubeNode.heat.GetMaxForce();
                    upScale = UnityEngine.Mathf.Clamp01(upScale);
                    additionalForce += this.CalculateForceAmount(cubeNode, upScale);
                } else {
                    if (tilt < 0f && cubeNode.ammunition.GetPitchDirection() == CubeFace.Down && downPlayers > 0) {
                        forceMagnitude *= 1f / downPlayers;
                        float downScale = forceMagnitude / cubeNode.heat.GetMaxForce();
                        downScale = UnityEngine.Mathf.Clamp01(downScale);
                        additionalForce += this.CalculateForceAmount(cubeNode, downScale);
                    }
                }
            }
        }

        return additionalForce;
    }

    /// <summary>
    /// For Up/Down pitch thrusters spinning faster than 0.01 about the body's right axis, adds a
    /// velocity-change torque against that spin. Because it uses VelocityChange, mass and inertia
    /// are ignored. It uses stoppingDampingScale below |tilt| 0.085, slowingDampingScale below
    /// 0.17, and nothing above that.
    /// </summary>
    private void DampenGenericFreefall(WeaponNode3 cubeNode)
    {
        UnityEngine.Rigidbody cubeRb;
        cubeRb = cubeNode.drive.rb;
        float angularVelRight = UnityEngine.Vector3.Dot(cubeRb.angularVelocity, cubeRb.transform.right);

        if (cubeNode.ammunition.GetPitchDirection() == CubeFace.Up || cubeNode.ammunition.GetPitchDirection() == CubeFace.Down)
        {
            if (UnityEngine.Mathf.Abs(angularVelRight) > 0.01f)
            {
                float tilt = this.SteeringState.GetRotationPercentage();
                float absTilt = UnityEngine.Mathf.Abs(tilt);
                UnityEngine.Vector3 dampingTorque = UnityEngine.Vector3.zero;
                // The damping is shared as 1 / (GetIndex() + GetCount()). When that sum is 0 the
                // factor stays 0 and the torque is zero. For example, spin 2, scale 0.5 and a sum
                // of 4 give a torque of -0.25 along right.
                int extraPlayers = cubeNode.config.GetIndex() + cubeNode.config.GetCount();
                float dampingValueInfluenceByExtraPlayers = 0f;
                if (extraPlayers > 0)
                {
                    dampingValueInfluenceByExtraPlayers = 1f / extraPlayers;
                }
                if (absTilt < 0.085f)
                {
                    dampingTorque = cubeRb.transform.right * angularVelRight * -cubeNode.muzzle.stoppingDampingScale * dampingValueInfluenceByExtraPlayers;
                }
                else if (absTilt < 0.17f)
                {
                    dampingTorque = cubeRb.transform.right * angularVelRight * -cubeNode.muzzle.slowingDampingScale * dampingValueInfluenceByExtraPlayers;
                }
                cubeRb.AddTorque(dampingTorque, UnityEngine.ForceMode.VelocityChange);
            }
        }
    }

    /// <summary>
    /// Sets the flag from the thrust face first, then ORs in StrafeLeft or StrafeRight to match the
    /// strafe face, so either key activates the thruster. Swapping the order would let the
    /// overwrite discard the strafe input.
    /// </summary>
    private void EnableInputsAndBoosterForLocalGameMode(WeaponNode3 inertialMoveNode) {
        this.EnableInputsAndBoosterForNetworkedDevice(inertialMoveNode, inertialMoveNode.ammunition.GetThrustDirection(), true);
        eu strafeInputNode;
        if (inertialMoveNode.ammunition.GetStrafeDirection() == CubeFace.Left) {
            strafeInputNode = inertialMoveNode.visibility;
            strafeInputNode.SetInputActive(strafeInputNode.IsInputActive() | inertialMoveNode.weaponData.GetCubeInput().StrafeLeft);
        }
        if (inertialMoveNode.ammunition.GetStrafeDirection() == CubeFace.Right) {
            strafeInputNode = inertialMoveNode.visibility;
            strafeInputNode.SetInputActive(strafeInputNode.IsInputActive() | inertialMoveNode.weaponData.GetCubeInput().StrafeRight);
        }
    }

    /// <summary>
    /// Overwrites the node's input-active flag with the input bit that matches the face. Up and
    /// Down are updated only when shouldApplyTransform is true or the camera can rotate. Every call
    /// in this class passes true. A face outside the six cases leaves the flag unchanged.
    /// </summary>
    private void EnableInputsAndBoosterForNetworkedDevice(WeaponNode3 inertialMoveNode, CubeFace cubeFace, bool shouldApplyTransform) {
        CubeFace cubeFace2 = cubeFace;
        switch (cubeFace2) {
            case CubeFace.Up: {
                if (shouldApplyTransform || this.SteeringState.CanRotateCamera()) {
                    inertialMoveNode.visibility.SetInputActive(inertialMoveNode.weaponData.GetCubeInput().Up);
                }

                break;
            }
            case CubeFace.Down: {
                if (shouldApplyTransform || this.SteeringState.CanRotateCamera()) {
                    inertialMoveNode.visibility.SetInputActive(inertialMoveNode.weaponData.GetCubeInput().Down);
                }

                break;
            }

            case CubeFace.Front: {
                inertialMoveNode.visibility.SetInputActive(inertialMoveNode.weaponData.GetCubeInput().Forward);
                break;
            }

            case CubeFace.Back: {
                inertialMoveNode.visibility.SetInputActive(inertialMoveNode.weaponData.GetCubeInput().Back);
                break;
            }

            case CubeFace.Right: {
                inertialMoveNode.visibility.SetInputActive(inertialMoveNode.weaponData.GetCubeInput().Right);
                break;
            }
            case CubeFace.Left: {
                inertialMoveNode.visibility.SetInputActive(inertialMoveNode.weaponData.GetCubeInput().Left);
                break;
            }
        }
    }

    /// <summary>
    /// Stops particles when any of these holds: not following a target and no active input;
    /// following a target and no force applied; transform disabled; or in cooldown. Otherwise it
    /// plays them. GetPlayingStates records each index so Play and Stop run only on a change. It
    /// must be at least as long as the particle array. Null entries are skipped.
    /// </summary>
    private void EnableVisualEffects(WeaponNode3 inertialMoveNode) {
        int i;
        for (i = 0; i < inertialMoveNode.activation.GetParticleSystems().Length; i++) {
            UnityEngine.ParticleSystem ps;
            ps = inertialMoveNode.activation.GetParticleSystems()[i];
            if (ps != null) {
                if (!this.SteeringState.IsFollowingTarget() && !inertialMoveNode.visibility.IsInputActive() || (this.SteeringState.IsFollowingTarget() && !inertialMoveNode.effects.forceApplied || (!inertialMoveNode.transform.isEnabled || inertialMoveNode.cooldown.value))) {
                    if (inertialMoveNode.activation.GetPlayingStates()[i]) {
                        ps.Stop();
                        inertialMoveNode.activation.GetPlayingStates()[i] = false;
                    }
                } else {
                    if (!inertialMoveNode.activation.GetPlayingStates()[i]) {
                        ps.Play();
                        inertialMoveNode.activation.GetPlayingStates()[i] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops only the systems recorded as playing, and marks them as stopped.
    /// </summary>
    private void DisableVisualEffects(WeaponNode3 inertialMoveNode) {
        int i;
        for (i = 0; i < inertialMoveNode.activation.GetParticleSystems().Length; i++) {
            UnityEngine.ParticleSystem ps;
            ps = inertialMoveNode.activation.GetParticleSystems()[i];
            if (ps != null && inertialMoveNode.activation.GetPlayingStates()[i]) {
                ps.Stop();
                inertialMoveNode.activation.GetPlayingStates()[i] = false;
            }
        }
    }

    private Svelto.ECS.IEngineNodeDB GetNodesDB() {
        return this.nodesDb;
    }

    /// <summary>
    /// Write-only. GetNodesDB reads the value, and it must be set before Tick or PhysicsTick
    /// queries nodes.
    /// </summary>
    public Svelto.ECS.IEngineNodeDB nodesDB {
        set {
            this.nodesDb = value;
        }
    }
}
