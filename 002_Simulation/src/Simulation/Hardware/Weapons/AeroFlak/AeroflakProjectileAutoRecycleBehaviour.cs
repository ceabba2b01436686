/*
 * Returns a flak projectile to its pool whenever its object is disabled, using the id when one was
 * set and the pool name otherwise.
 */
using UnityEngine;

namespace Simulation.Hardware.Weapons.AeroFlak
{
	internal class AeroflakProjectileAutoRecycleBehaviour : MonoBehaviour
	{
		private AeroflakProjectilePool _pool;

		private AeroflakProjectileMonoBehaviour _projectileMonoBehaviour;

		private string _poolName;

		/// <summary>
		/// -1 means no id. SetPool(pool) resets it to -1, but SetPool(pool, poolName) leaves it
		/// unchanged, so an id set earlier still takes the id path.
		/// </summary>
		private int _id = -1;

		public void SetPool(AeroflakProjectilePool pool)
		{
			SetPool(pool, -1);
		}

		public void SetPool(AeroflakProjectilePool pool, int id)
		{
			_pool = pool;
			_id = id;
		}

		public void SetPool(AeroflakProjectilePool pool, string poolName)
		{
			_pool = pool;
			_poolName = poolName;
		}

		public void SetScript(AeroflakProjectileMonoBehaviour projectileMonoBehaviour)
		{
			_projectileMonoBehaviour = projectileMonoBehaviour;
		}

		private void OnDisable()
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
