/*
 * Hands the stored particle system back to its pool under the given name whenever this component
 * is disabled, so SetPool must run first.
 */
using UnityEngine;

internal class AutoRecycleParticleSystemBehaviour : MonoBehaviour {
	ParticleSystem _particleSystem;
	ParticlePool _pool;
	string _poolName;

	public void SetPool(ParticlePool pool, string poolName, ParticleSystem particleSystem) {
		_pool = pool;
		_poolName = poolName;
		_particleSystem = particleSystem;
	}

	void OnDisable() {
		_pool.Recycle(_particleSystem, _poolName);
	}
}
