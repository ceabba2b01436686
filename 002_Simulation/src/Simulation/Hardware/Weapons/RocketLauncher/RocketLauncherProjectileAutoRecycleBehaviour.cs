/*
 * Sends a projectile back to its pool whenever its GameObject is disabled. The projectile is keyed
 * by numeric id when one was given, otherwise by pool name. SetPool and SetScript must both run
 * before the first disable.
 */
using Svelto.Common.Internal;

namespace Simulation.Hardware.Weapons.RocketLauncher
{
    class RocketLauncherProjectileAutoRecycleBehaviour : UnityEngine.MonoBehaviour
    {
        private IObjectPool2 _pool;

        private RocketLauncherProjectileMonoBehaviour _projectileMonoBehaviour;

        private string _poolName;

        /// <summary>
        /// -1 is the sentinel for "no id", which makes OnDisable recycle by name.
        /// </summary>
        private int _id = -1;

        /// <summary>
        /// This overload stores -1 as the id, so recycling goes by whatever _poolName already
        /// holds.
        /// </summary>
        public void SetPool(IObjectPool2 pool)
        {
            SetPool(pool, -1);
        }

        public void SetPool(IObjectPool2 pool, int id)
        {
            _pool = pool;
            _id = id;
        }

        /// <summary>
        /// This overload leaves _id unchanged, so an id set earlier still takes precedence over
        /// this name.
        /// </summary>
        public void SetPool(IObjectPool2 pool, string poolName)
        {
            _pool = pool;
            _poolName = poolName;
        }

        public void SetScript(RocketLauncherProjectileMonoBehaviour script)
        {
            _projectileMonoBehaviour = script;
        }

        /// <summary>
        /// If _pool was never set, this line throws a NullReferenceException when the object is
        /// disabled.
        /// </summary>
        void OnDisable()
        {
            if (_id != -1) _pool.Recycle(_projectileMonoBehaviour, _id);
            else _pool.Recycle(_projectileMonoBehaviour, _poolName);
        }
    }
}
