/*
 * Reads flight input for machines that have rotors and turns it into lift and lower flags and an
 * audio power level. Add and Remove track each accepted ActorNode2 that is not marked ignored in
 * per-machine lists, split into vertical and horizontal rotors, and subscribe to the node's
 * face-changed event. That event takes a rotor out of the lists or puts it back, and flags its
 * machine for a visibility update. Each Tick queries every MachineEntityNode from the injected
 * node database and processes only those with at least one tracked rotor.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.Ticker;

internal sealed class FlightInputEngine : IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>, ITickable, ITickableBase
{
    /// <summary>
    /// Keyed by machine ID. A list is created with a machine's first rotor and stays in the
    /// dictionary, possibly empty, after its rotors are removed, which is why Tick checks counts as
    /// well as keys.
    /// </summary>
    Dictionary<int, FasterList<ActorNode2>> _verticalRotors = new Dictionary<int, FasterList<ActorNode2>>(20);
    Dictionary<int, FasterList<ActorNode2>> _horizontalRotors = new Dictionary<int, FasterList<ActorNode2>>(20);

    public IEngineNodeDB nodesDB { private get; set; }

    public Type[] AcceptedNodes()
    {
        return new[] { typeof(ActorNode2) };
    }

    public void Add(INode node)
    {
        // Nodes of any other type are ignored.
        if (node is ActorNode2)
        {
            var rotorNode = node as ActorNode2;

            if (!rotorNode.Identity.IsIgnored())
            {
                AddRotor(rotorNode.Identity.GetMachineId(), rotorNode);
                rotorNode.Effects.GetFaceChanged().subscribers += OnFaceChanged;
            }
        }
    }

    public void Remove(INode node)
    {
        var rotorNode = node as ActorNode2;

        if (!rotorNode.Identity.IsIgnored())
        {
            RemoveRotor(rotorNode.Identity.GetMachineId(), rotorNode);
            rotorNode.Effects.GetFaceChanged().subscribers -= OnFaceChanged;
        }
    }

    public void Tick(float deltaSec)
    {
        var machines = nodesDB.QueryNodes<MachineEntityNode>();

        for (int i = 0; i < machines.Count; i++)
        {
            MachineEntityNode machine = machines[i];

            // Stunned machines, machines whose Position.ownedByMe is set, and machines without a
            // rigidbody get no input update this tick.
            if (machine.StunComponent.stunned || machine.Position.ownedByMe || machine.Velocity.rb == null)
            {
                continue;
            }

            bool hasVertical = _verticalRotors.ContainsKey(machine.ID);
            bool hasHorizontal = _horizontalRotors.ContainsKey(machine.ID);

            if (!hasVertical && !hasHorizontal)
            {
                continue;
            }

            // Example: a machine whose rotors were all removed by face changes still has its lists
            // but both are empty, so it is skipped here.
            if ((!hasVertical || _verticalRotors[machine.ID].Count == 0) && (!hasHorizontal || _horizontalRotors[machine.ID].Count == 0))
            {
                continue;
            }

            // ReadInput has to come first because UpdateFlightState reads the flags it writes.
            ReadInput(machine);
            UpdateFlightState(machine);
        }
    }

    void OnFaceChanged(FaceChangeEvent faceChange, int rotorId)
    {
        ActorNode2 rotorNode;

        if (nodesDB.QueryNode<ActorNode2>(rotorId, out rotorNode))
        {
            // A true face-change value takes the rotor out of tracking; false puts it back, sorted
            // again by its current face.
            if (faceChange.value)
            {
                // RemoveRotor searches both the vertical and the horizontal list, so the rotor is
                // found whichever list it was put in.
                RemoveRotor(rotorNode.Identity.GetMachineId(), rotorNode);
            }
            else
            {
                AddRotor(rotorNode.Identity.GetMachineId(), rotorNode);
            }

            MachineEntityNode machine;

            if (nodesDB.QueryNode<MachineEntityNode>(rotorNode.Identity.GetMachineId(), out machine))
            {
                machine.Visibility.updateRequired = true;
            }
        }
    }

    void AddRotor(int machineId, ActorNode2 rotorNode)
    {
        CubeTargetInfo rotorData = rotorNode.Vitals.rotorData;

        // Up and Down faces count as vertical; every other face counts as horizontal.
        rotorData.isVertical = rotorData.face == CubeFace.Up || rotorData.face == CubeFace.Down;

        if (rotorData.isVertical)
        {
            if (!_verticalRotors.ContainsKey(machineId))
            {
                _verticalRotors.Add(machineId, new FasterList<ActorNode2>(6));
            }

            _verticalRotors[machineId].Add(rotorNode);
        }
        else
        {
            if (!_horizontalRotors.ContainsKey(machineId))
            {
                _horizontalRotors.Add(machineId, new FasterList<ActorNode2>(6));
            }

            _horizontalRotors[machineId].Add(rotorNode);
        }
    }

    void RemoveRotor(int machineId, ActorNode2 rotorNode)
    {
        if (_verticalRotors.ContainsKey(machineId))
        {
            _verticalRotors[machineId].UnorderredRemove(rotorNode);
        }

        if (_horizontalRotors.ContainsKey(machineId))
        {
            _horizontalRotors[machineId].UnorderredRemove(rotorNode);
        }
    }

    void ReadInput(MachineEntityNode machine)
    {
        InputComponent4 input = machine.Input;
        CubeVisual inputWrapper = machine.Owner.inputWrapper;

        // Pressing both rise and lower, or neither, clears both flags, so opposite keys cancel
        // out.
        if (inputWrapper.moveUpwards != inputWrapper.moveDown)
        {
            input.inputRise = inputWrapper.moveUpwards;
            input.inputLower = inputWrapper.moveDown;
        }
        else
        {
            input.inputRise = input.inputLower = false;
        }

        // A dead zone of 0.01 on each side: a horizontalAxis of 0.005 sets neither flag, while
        // 0.02 sets inputRight.
        input.inputRight = inputWrapper.horizontalAxis > 0.01f;
        input.inputLeft = inputWrapper.horizontalAxis < -0.01f;
        input.inputForward = inputWrapper.forwardAxis > 0.01f;
        input.inputBack = inputWrapper.forwardAxis < -0.01f;
    }

    void UpdateFlightState(MachineEntityNode machine)
    {
        InputComponent4 input = machine.Input;
        AudioComponent3 audio = machine.Audio;
        StunStateComponent state = machine.StunState;

        // Power counts the axes with exactly one direction active, scaled to about 0..1. Example:
        // rise plus forward gives 2 * 0.333333 = 0.666666, and all three axes give 0.999999.
        float power = 0f;

        if (input.inputRise != input.inputLower)
        {
            power++;
        }

        if (input.inputRight != input.inputLeft)
        {
            power++;
        }

        if (input.inputForward != input.inputBack)
        {
            power++;
        }

        power *= 0.333333f;

        audio.power = power;

        // Copied straight from the flags, which ReadInput has already cleared when both were
        // pressed.
        state.lifting = input.inputRise;
        state.lowering = input.inputLower;
    }
}
