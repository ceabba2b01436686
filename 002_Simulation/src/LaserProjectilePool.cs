internal sealed class LaserProjectilePool : ObjectPool<Simulation.Hardware.Weapons.Laser.LaserProjectileMonoBehaviour>
{
}
