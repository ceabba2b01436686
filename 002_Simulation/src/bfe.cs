using System.Collections;
using Svelto.Tasks;
using UnityEngine;

internal sealed class bfe
{
    public void uor(GameObject prefab, int count)
    {
        _pool.Preallocate(prefab.name, count, () => Create(prefab));
    }

    public void uos(GameObject prefab, Vector3 position, Vector3 scale, float duration)
    {
        GameObject instance = _pool.Use(prefab.name, () => Create(prefab));
        Transform instanceTransform = instance.transform;
        instanceTransform.position = position;
        instanceTransform.localScale = scale;
        instance.SetActive(true);

        TaskRunner.Instance.Run(RecycleAfter(instance, prefab.name, duration));
    }

    static GameObject Create(GameObject prefab)
    {
        GameObject instance = Object.Instantiate(prefab);
        instance.name = prefab.name;
        instance.SetActive(false);
        return instance;
    }

    IEnumerator RecycleAfter(GameObject instance, string poolName, float duration)
    {
        yield return new WaitForSecondsEnumerator(duration);

        instance.SetActive(false);
        _pool.Recycle(instance, poolName);
    }

    readonly ObjectPool<GameObject> _pool = new ObjectPool<GameObject>();
}
