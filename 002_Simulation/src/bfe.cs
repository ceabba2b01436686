using UnityEngine;

internal sealed class bfe
{
    public void uor(GameObject prefab, int count)
    {
        _pool.ssr(prefab, count);
    }

    public void uos(GameObject prefab, Vector3 position, Vector3 scale, float duration)
    {
        _pool.sss(prefab, position, duration, scale);
    }

    readonly azi _pool = new azi();
}
