/*
 * Node that groups a target's identity, sensor, face-change, combat and config components under
 * one id.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;
using Svelto.ECS;
using Mothership;

internal sealed class TargetingNode2 : NodeWithID
{
    public IdentityComponent TargetComponent;
    public SensorComponent2 SensorComponent;
    public FaceChangeEvent FaceChangeEvent;
    public CombatEntity CombatEntity;
    public ConfigComponent ConfigComponent;
}
