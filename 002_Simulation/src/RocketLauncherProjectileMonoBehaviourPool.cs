/// <summary>
/// Object pool of rocket launcher projectile behaviours, adding nothing to its base.
/// </summary>
internal sealed class RocketLauncherProjectileMonoBehaviourPool : ObjectPool<Simulation.Hardware.Weapons.RocketLauncher.RocketLauncherProjectileMonoBehaviour>
{
}
