/*
 * Exposes Rotors.RotorGraphics through a read-only rotorGraphics property.
 */
using UnityEngine;
using Svelto.ECS;
using Svelto.ES.Legacy;
using Svelto.ECS.Legacy;
using Simulation.Hardware.Movement;

interface InputComponent3
{
    Simulation.Hardware.Movement.Rotors.RotorGraphics rotorGraphics { get; }
}
