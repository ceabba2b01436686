/*
 * Returns a laser projectile to its pool whenever its GameObject is disabled, so turning a
 * projectile off is enough to recycle it. SetPool and SetScript must be called first; OnDisable
 * then recycles by numeric id when one was given, and by pool name otherwise.
 */
using UnityEngine;

namespace Simulation.Hardware.Weapons.Laser
{
    class LaserProjectileAutoRecycleBehaviour : MonoBehaviour
    {
        LaserProjectilePool _pool;
        LaserProjectileMonoBehaviour _projectileMonoBehaviour;
        string _poolName;
        int _id = -1;

        public void SetPool(LaserProjectilePool pool)
        {
            SetPool(pool, -1);
        }

        public void SetPool(LaserProjectilePool pool, int id)
        {
            _pool = pool;
            _id = id;
        }

        public void SetPool(LaserProjectilePool pool, string name)
        {
            _pool = pool;
            _poolName = name;
        }

        public void SetScript(LaserProjectileMonoBehaviour projectileMonoBehaviour)
        {
            _projectileMonoBehaviour = projectileMonoBehaviour;
        }

        /// <summary>
        /// An id of -1 is the default and is what the one-argument SetPool passes; it selects
        /// recycling by name.
        /// </summary>
        void OnDisable()
        {
            if (_id != -1)
            {
                _pool.Recycle(_projectileMonoBehaviour, _id);
            }
            else
            {
                _pool.Recycle(_projectileMonoBehaviour, _poolName);
            }
        }
    }
}
