using System;
using System.Collections.Generic;

internal sealed class EntityPool
{
    public T Use<T>(string poolName, Func<T> onNew) where T : class
    {
        Stack<object> pool = GetPool(poolName);
        while (pool.Count > 0)
        {
            T obj = pool.Pop() as T;
            UnityEngine.Object unityObject = obj as UnityEngine.Object;
            if (unityObject is object ? unityObject != null : obj != null)
            {
                return obj;
            }
        }
        return onNew();
    }

    public void Preallocate<T>(string poolName, int size, Func<T> onNew) where T : class
    {
        Stack<object> pool = GetPool(poolName);
        for (int i = 0; i < size; i++)
        {
            pool.Push(onNew());
        }
    }

    private Stack<object> GetPool(string poolName)
    {
        Stack<object> pool;
        if (!_pools.TryGetValue(poolName, out pool))
        {
            pool = new Stack<object>();
            _pools.Add(poolName, pool);
        }
        return pool;
    }

    private readonly Dictionary<string, Stack<object>> _pools = new Dictionary<string, Stack<object>>();
}
