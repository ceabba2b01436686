using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

internal sealed class BotRegistrar : IBotRegistrar
{
    [Inject]
    internal RigidbodyLocator Rigidbodies { private get; set; }

    [Inject]
    internal TargetHandlerRegistry CubeWorlds { private get; set; }

    public void vat(Rigidbody body, CubeWorld world, TargetType targetType, bool isBot)
    {
        int id = body.gameObject.GetInstanceID();
        Rigidbodies.Register(targetType, id, body);
        CubeWorlds.Register(targetType, id, world);
    }
}
