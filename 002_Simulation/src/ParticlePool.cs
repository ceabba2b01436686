using UnityEngine;

internal sealed class ParticlePool : ObjectPool<ParticleSystem>
{
    public ParticleSystem GetNew(GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        go.name = prefab.name;

        return go.GetComponent<ParticleSystem>();
    }
}
