/*
 * Nano projectile carrying a hit cost, which SetProjectileParameters sets and hitCost reads; the
 * cost is 0 until set.
 */
namespace Simulation.Hardware.Weapons.Nano
{
    sealed class NanoProjectileMonoBehaviour : BaseProjectileMonoBehaviour, IHitCostSource
    {
        float _hitCost;

        public void SetProjectileParameters(float hitCost)
        {
            _hitCost = hitCost;
        }

        public float hitCost
        {
            get { return _hitCost; }
        }
    }
}
