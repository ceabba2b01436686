using Simulation.Hardware.Weapons.AeroFlak;

internal sealed class AeroflakProjectilePool : ObjectPool<AeroflakProjectileMonoBehaviour>
{
}
