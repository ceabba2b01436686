/*
 * Animates the rotors of every machine once per tick from the node database. Tick first ramps each
 * machine's currentPower toward its target power. It then visits every rotor belonging to that
 * machine. A rotor that passes the checks spins at a rate blended by power and tilts its pivot
 * from the machine's movement input. Its ground-dust effect is placed on the nearest armour
 * surface above or below it. Rotors that fail the checks have the effect hidden, and a stunned
 * machine's rotors get neither treatment. The nodesDB setter must be called before the first Tick.
 */
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;
using Svelto.Ticker;
using Fabric;
using Simulation;
using Simulation.Hardware.Movement.Rotors;

internal sealed class RotorEngine : IEngine, IQueryableNodeEngine, ITickable
{
    private CubeDataProvider rotorService;
    private IEngineNodeDB nodesDatabase;
        
    [Inject]
    internal CubeDataProvider RotorService
    {
        private get
        {
            return rotorService;
        }
        
        set
        {
            rotorService = value;
        }
    }

    public void Tick(float deltaTime)
    {
        FasterReadOnlyListCast<INode, MachineNode> machines;
        FasterReadOnlyListCast<INode, ComponentNode2> rotors;
        int machineIndex;
        int rotorIndex;
        machines = GetNodesDB().QueryNodes<MachineNode>();
        rotors = GetNodesDB().QueryNodes<ComponentNode2>();
        for (machineIndex = 0; machineIndex < machines.Count; machineIndex++)
        {
            MachineNode machine;
            AudioComponent3 power;
            machine = machines[machineIndex];
            power = machine.Movement;
            // Moves currentPower toward power by at most powerChangeRate times deltaTime without
            // overshooting. With power 1, current 0.2, rate 2 and deltaTime 0.1, the step is
            // min(0.2, 0.8), giving 0.4. The ramp runs even while the machine is stunned.
            power.currentPower = power.currentPower + Mathf.Sign(power.power - power.currentPower) * Mathf.Min(power.powerChangeRate * deltaTime, Mathf.Abs(power.power - power.currentPower));
            // Every rotor is checked against every machine, and only those whose Motion machine id
            // matches are handled.
            for (rotorIndex = 0; rotorIndex < rotors.Count; rotorIndex++)
            {
                ComponentNode2 rotor;
                bool stunned;
                rotor = rotors[rotorIndex];
                stunned = machine.Stun.stunned;
                if (!stunned)
                {
                    // Full updates need Health.value and Weapon.offScreen both false; a matching
                    // rotor that fails either check only has its ground effect hidden.
                    if (rotor.Motion.GetMachineId() == machine.ID && !rotor.Health.value && !rotor.Weapon.offScreen)
                    {
                        UpdateSpin(rotor, power.currentPower);
                        UpdateTilt(machine, rotor, deltaTime);
                        UpdateGroundEffect(rotor);
                    }
                    else if (rotor.Motion.GetMachineId() == machine.ID)
                    {
                        HideGroundEffect(rotor);
                    }
                }
            }
        }
    }
        
    private void UpdateSpin(ComponentNode2 rotor, float power)
    {
        Simulation.Hardware.Movement.Rotors.RotorGraphics graphics;
        Transform pivot;
        float rate;
        graphics = rotor.Input.rotorGraphics;
        pivot = rotor.Audio.spinningPivot;
        if (pivot != null)
        {
            // Blends the slow and fast per-frame rates by clamped power. Power 0.25 gives 0.75
            // slow plus 0.25 fast, and power at or above 1 gives the fast rate alone. The result
            // is scaled by aqep and applied per tick, not per second.
            rate = Mathf.Clamp01(1f - power) * graphics.rotateRatePerFrame + Mathf.Clamp01(power) * graphics.rotateRateFastPerFrame;
            rate = rate * graphics.aqep;
            pivot.Rotate(0f, rate, 0f);
        }
    }

    private void UpdateTilt(MachineNode machine, ComponentNode2 rotor, float deltaTime)
    {
        CubeTargetInfo rotorData;
        Simulation.Hardware.Movement.Rotors.RotorGraphics graphics;
        Vector3 axis;
        Quaternion targetRotation;
        Transform pivot;
        rotorData = rotor.Settings.rotorData;
        graphics = rotor.Input.rotorGraphics;
        pivot = rotor.Physics.tiltPivot;
        // Only vertical rotors with a tilt pivot tilt. Forward input adds the local right axis,
        // back input adds left, and pressing both cancels out.
        if (pivot != null && rotorData.isVertical)
        {
            axis = Vector3.zero;
            InputComponent4 inputs;
            inputs = machine.Transform;
            if (inputs.inputForward)
            {
                axis = axis + Vector3.right;
            }

            if (inputs.inputBack)
            {
                axis = axis + Vector3.left;
            }

            // The machine owner following a target uses GetLocalSteerTilt, which adds a yaw term;
            // all other cases use GetSteerTilt.
            if (machine.Body.ownedByMe && RotorService.IsFollowingTarget())
            {
                axis = axis + GetLocalSteerTilt(machine, rotorData);
            }
            else
            {
                axis = axis + GetSteerTilt(machine, rotorData);
            }

            Vector3 worldAxis;
            // The summed local axis is turned into world space by the rigidbody rotation before
            // building a rotation of tiltAmount degrees about it.
            worldAxis = machine.Drive.rb.transform.rotation * axis;
            targetRotation = Quaternion.AngleAxis(graphics.tiltAmount, worldAxis);
            // aqeo holds the current tilt between ticks and moves toward the target by at most
            // tiltRate times deltaTime degrees.
            graphics.aqeo = Quaternion.RotateTowards(graphics.aqeo, targetRotation, graphics.tiltRate * deltaTime);
            // Resetting to identity first makes the applied rotation absolute, so tilt does not
            // build up across ticks.
            pivot.localRotation = Quaternion.identity;
            pivot.Rotate(graphics.aqeo.eulerAngles, Space.Self);
        }
    }

    private Vector3 GetSteerTilt(MachineNode machine, CubeTargetInfo rotorData)
    {
        Vector3 tilt;
        InputComponent4 inputs;
        tilt = Vector3.zero;
        inputs = machine.Transform;
        // Steering tilt flips with isConnected: right adds forward when connected and back
        // otherwise, left the reverse, and both inputs cancel.
        if (inputs.inputRight)
        {
            if (rotorData.isConnected)
            {
                tilt = tilt + Vector3.forward;
            }
            else
            {
                tilt = tilt + Vector3.back;
            }
        }

        if (inputs.inputLeft)
        {
            if (rotorData.isConnected)
            {
                tilt = tilt + Vector3.back;
            }
            else
            {
                tilt = tilt + Vector3.forward;
            }
        }

        return tilt;
    }

    private Vector3 GetLocalSteerTilt(MachineNode machine, CubeTargetInfo rotorData)
    {
        Vector3 tilt;
        InputComponent4 inputs;
        tilt = Vector3.zero;
        inputs = machine.Transform;
        if (inputs.inputRight)
        {
            // Left and right input here ignore isConnected.
            tilt = tilt + Vector3.back;
        }

        if (inputs.inputLeft)
        {
            tilt = tilt + Vector3.forward;
        }

        // A yaw term is added only when RotorService reports Y rotation above threshold 1.
        // Positive yaw adds back when connected and forward otherwise, negative yaw the reverse,
        // and exactly zero adds nothing.
        if (RotorService.IsYRotationAboveThreshold(1f))
        {
            if (RotorService.GetYAxisRotation() > 0f)
            {
                if (rotorData.isConnected)
                {
                    tilt = tilt + Vector3.back;
                }
                else
                {
                    tilt = tilt + Vector3.forward;
                }
            }
            else if (RotorService.GetYAxisRotation() < 0f)
            {
                if (rotorData.isConnected)
                {
                    tilt = tilt + Vector3.forward;
                }
                else
                {
                    tilt = tilt + Vector3.back;
                }
            }
        }

        return tilt;
    }

    private void UpdateGroundEffect(ComponentNode2 rotor)
    {
        Simulation.Hardware.Movement.Rotors.RotorGraphics graphics;
        Transform effect;
        graphics = rotor.Input.rotorGraphics;
        effect = graphics.aqeq;
        if (effect != null)
        {
            Vector3 origin;
            Vector3 down;
            int index;
            float distance;
            bool hitDown;
            ParticleSystem particles;
            origin = rotor.Visuals.T.position;
            down = -rotor.Visuals.T.up;
            distance = graphics.effectDistance;
            RaycastHit downHit;
            // Casts along the rotor's down and up axes, up to effectDistance, against
            // BlockArmorMask only.
            hitDown = Physics.Raycast(origin, down, out downHit, distance, LayerMasks.BlockArmorMask);
            bool hitUp;
            RaycastHit upHit;
            hitUp = Physics.Raycast(origin, -down, out upHit, distance, LayerMasks.BlockArmorMask);
            RaycastHit hit;
            hit = downHit;
            // When only one cast hits, that hit is used; when both hit, the nearer one wins, and a
            // tie goes to the downward hit.
            if (hitDown || hitUp)
            {
                if (hitDown != hitUp)
                {
                    if (hitDown)
                    {
                        hit = downHit;
                    }
                    else
                    {
                        hit = upHit;
                    }
                }
                else if (downHit.distance <= upHit.distance)
                {
                    hit = downHit;
                }
                else
                {
                    hit = upHit;
                }

                // Clearing aqes lets HideGroundEffect fade the particles again on a later call.
                graphics.aqes = false;
                effect.position = hit.point;
                // Points the effect into the surface along the negative normal, then adds the
                // configured world-space rotation.
                effect.LookAt(effect.position - hit.normal);
                effect.Rotate(graphics.effectRotation, Space.World);
                for (index = 0; index < graphics.aqer.Length; index++)
                {
                    particles = graphics.aqer[index];
                    if (particles != null)
                    {
                        Color color;
                        color = particles.startColor;
                        // Alpha falls linearly with distance, so a hit at 4 within an
                        // effectDistance of 10 gives 0.6; null particle systems are skipped.
                        color.a = Mathf.Clamp01(1f - hit.distance / distance);
                        particles.startColor = color;
                    }
                }
            }
            else
            {
                HideGroundEffect(rotor);
            }
        }
    }

    private void HideGroundEffect(ComponentNode2 rotor)
    {
        Simulation.Hardware.Movement.Rotors.RotorGraphics graphics;
        graphics = rotor.Input.rotorGraphics;
        // aqes guards the fade so alpha is zeroed only once until UpdateGroundEffect clears the
        // flag.
        if (!graphics.aqes)
        {
            graphics.aqes = true;
            for (int index = 0; index < graphics.aqer.Length; index++)
            {
                ParticleSystem particles;
                particles = graphics.aqer[index];
                if (particles != null)
                {
                    Color color;
                    color = particles.startColor;
                    color.a = 0f;
                    particles.startColor = color;
                }
            }
        }
    }

    private IEngineNodeDB GetNodesDB()
    {
        return nodesDatabase;
    }
            
    /// <summary>
    /// Write-only; Tick queries through this database, so it must be set before ticking.
    /// </summary>
    public IEngineNodeDB nodesDB
    {
        set { nodesDatabase = value;}
    }
}

/// <summary>
/// Node with seven component references; RotorEngine queries only MachineNode and ComponentNode2,
/// not this node.
/// </summary>
internal sealed class VehicleNode3 : NodeWithID
{
    public bzk Machine;
    public rv Status;
    public FadeState Fade;
    public bpg Owner;
    public cnr Sensors;
    public chq Stats;
    public ajv Controls;

    public VehicleNode3()
    {
    }
}
