using UnityEngine;

namespace Simulation
{
	internal sealed class CrackDecalProjectorAutoRecycleBehaviour : MonoBehaviour
	{
		private CrackDecalPool _pool;

		private string _poolName;

		private int _id = -1;

		public void SetPool(CrackDecalPool pool)
		{
			SetPool(pool, -1);
		}

		public void SetPool(CrackDecalPool pool, int id)
		{
			_pool = pool;
			_id = id;
		}

		public void SetPool(CrackDecalPool pool, string poolName)
		{
			_pool = pool;
			_poolName = poolName;
		}

		private void OnDisable()
		{
			if (_pool == null)
			{
				return;
			}
			if (_id != -1)
			{
				_pool.Recycle(this, _id);
			}
			else
			{
				_pool.Recycle(this, _poolName);
			}
		}
	}
}
