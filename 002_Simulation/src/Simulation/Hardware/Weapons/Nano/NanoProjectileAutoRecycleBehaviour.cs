/*
 * Sends a nano projectile back to its pool when its GameObject is disabled. The pool and script
 * are set first through SetPool and SetScript; OnDisable recycles by id when an id was given, and
 * by pool name otherwise.
 */
using UnityEngine;

namespace Simulation.Hardware.Weapons.Nano
{
    class NanoProjectileAutoRecycleBehaviour : MonoBehaviour
    {
        NanoProjectilePool _pool;
        NanoProjectileMonoBehaviour _projectileMonoBehaviour;
        string _poolName;
        int _id = -1;

        public void SetPool(NanoProjectilePool pool)
        {
            SetPool(pool, -1);
        }

        public void SetPool(NanoProjectilePool pool, int id)
        {
            _pool = pool;
            _id = id;
        }

        public void SetPool(NanoProjectilePool pool, string name)
        {
            _pool = pool;
            _poolName = name;
        }

        public void SetScript(NanoProjectileMonoBehaviour projectileMonoBehaviour)
        {
            _projectileMonoBehaviour = projectileMonoBehaviour;
        }

        /// <summary>
        /// _id stays -1 unless the id overload of SetPool set it; the one-argument SetPool passes
        /// -1, so recycling goes by name.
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
