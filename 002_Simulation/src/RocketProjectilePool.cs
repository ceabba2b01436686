using Simulation.Hardware.Weapons.RocketLauncher;

internal sealed class RocketProjectilePool : ObjectPool<RocketLauncherProjectileMonoBehaviour>, IObjectPool2
{
}
