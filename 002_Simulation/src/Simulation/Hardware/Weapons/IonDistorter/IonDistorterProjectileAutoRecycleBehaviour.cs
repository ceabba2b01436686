using UnityEngine;

namespace Simulation.Hardware.Weapons.IonDistorter
{
    class IonDistorterProjectileAutoRecycleBehaviour : MonoBehaviour
    {
        public void SetPool(IonProjectilePool pool, string poolName)
        {
            _pool = pool;
            _poolName = poolName;
        }

        public void SetScript(IonDistorterProjectileMonoBehaviour projectileMonoBehaviour)
        {
            _projectileMonoBehaviour = projectileMonoBehaviour;
        }

        void OnDisable()
        {
            _pool.Recycle(_projectileMonoBehaviour, _poolName);
        }

        IonProjectilePool _pool;
        IonDistorterProjectileMonoBehaviour _projectileMonoBehaviour;
        string _poolName;
    }
}
