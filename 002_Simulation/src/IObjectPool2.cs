using Simulation.Hardware.Weapons.RocketLauncher;

internal interface IObjectPool2
{
    void Recycle(RocketLauncherProjectileMonoBehaviour projectile, int poolIndex);
    void Recycle(RocketLauncherProjectileMonoBehaviour projectile, string poolName);
}
