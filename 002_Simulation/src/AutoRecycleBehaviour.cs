/*
 * Returns its game object to the assigned pool whenever it is disabled, and passes the id only
 * when one other than -1 was set.
 */
using UnityEngine;

internal class AutoRecycleBehaviour : MonoBehaviour {
	GameObjectPool _pool;
	int _id = -1;

	public void SetPool(GameObjectPool pool) {
		SetPool(pool, -1);
	}

	public void SetPool(GameObjectPool pool, int id) {
		_pool = pool;
		_id = id;
	}

	void OnDisable() {
		if (_id != -1) {
			_pool.Recycle(gameObject, _id);
		} else {
			_pool.Recycle(gameObject);
		}
	}
}
