/*
 * Laser projectile type that adds nothing to BaseProjectileMonoBehaviour.
 */
namespace Simulation.Hardware.Weapons.Laser
{
    sealed class LaserProjectileMonoBehaviour : BaseProjectileMonoBehaviour
    {
    }
}
