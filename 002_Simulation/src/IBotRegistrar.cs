using Simulation.Hardware.Weapons;
using UnityEngine;

internal interface IBotRegistrar
{
    void vat(Rigidbody body, CubeWorld world, TargetType targetType, bool isBot);
}
