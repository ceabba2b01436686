/*
 * Pool that creates particle behaviours from a prefab copy, resetting the name because Instantiate
 * appends "(Clone)".
 */
using UnityEngine;

internal sealed class ParticleSystemPool : ObjectPool<ParticleSystemUpdateBehaviour>
{
    public ParticleSystemUpdateBehaviour CreateInstance(GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        go.name = prefab.name;

        return go.GetComponent<ParticleSystemUpdateBehaviour>();
    }
}
