using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

internal sealed class bdg
{
    [Inject]
    public RigidbodyLocator Bodies { private get; set; }

    public Vector3 tyh(TargetType targetType, int id)
    {
        return Bodies.GetRigidbody(targetType, id).position;
    }

    public Quaternion tyj(TargetType targetType, int id)
    {
        return Bodies.GetRigidbody(targetType, id).rotation;
    }
}
