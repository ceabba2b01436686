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

    public SensorComponent2 akar { get { return SensorComponent; } }
    public FaceChangeEvent akas { get { return FaceChangeEvent; } }
    public CombatEntity akat { get { return CombatEntity; } }
    public ConfigComponent akau { get { return ConfigComponent; } }
}
