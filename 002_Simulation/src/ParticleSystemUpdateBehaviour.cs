using UnityEngine;

internal sealed class ParticleSystemUpdateBehaviour : MonoBehaviour
{
    ParticleSystemPool _pool;
    string _poolName;
    float _emissionPercent = 1f;

    public void SetPool(ParticleSystemPool pool, string poolName)
    {
        _pool = pool;
        _poolName = poolName;
    }

    public void SetParticleEmissionPercent(float percent)
    {
        _emissionPercent = Mathf.Clamp01(percent);
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < systems.Length; i++)
        {
            if (_emissionPercent > 0f)
                systems[i].Play();
            else
                systems[i].Stop();
        }
    }

    void OnDisable()
    {
        if (_pool != null)
            _pool.Recycle(this, _poolName);
    }
}
