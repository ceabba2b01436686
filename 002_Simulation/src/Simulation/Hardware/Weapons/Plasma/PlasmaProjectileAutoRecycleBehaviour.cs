/*
 * Returns a plasma projectile to its pool whenever Unity disables its GameObject, using either a
 * numeric id or a pool name that was set beforehand.
 */
using UnityEngine;

namespace Simulation.Hardware.Weapons.Plasma
{
    class PlasmaProjectileAutoRecycleBehaviour : MonoBehaviour
    {
        /// <summary>
        /// This passes -1, the marker for no id, so recycling falls back to the pool name.
        /// </summary>
        public void SetPool(PlasmaProjectilePool pool)
        {
            SetPool(pool, -1);
        }

        public void SetPool(PlasmaProjectilePool pool, int ID)
        {
            _pool = pool;
            _id = ID;
        }

        /// <summary>
        /// This leaves _id untouched, so an id set earlier by the int overload still takes
        /// precedence over the name.
        /// </summary>
        public void SetPool(PlasmaProjectilePool pool, string id)
        {
            _pool = pool;
            _poolName = id;
        }

        public void SetScript(PlasmaProjectileMonoBehaviour projectileMonoBehaviour)
        {
            _projectileMonoBehaviour = projectileMonoBehaviour;
        }

        /// <summary>
        /// This runs on every disable, including before the object is destroyed, so SetPool and
        /// SetScript must have been called first.
        /// </summary>
        void OnDisable()
        {
            if (_id != -1)
                _pool.Recycle(_projectileMonoBehaviour, _id);
            else
                _pool.Recycle(_projectileMonoBehaviour, _poolName);
        }

        PlasmaProjectilePool _pool;
        PlasmaProjectileMonoBehaviour _projectileMonoBehaviour;
        string _poolName;
        int _id = -1;
    }
}
