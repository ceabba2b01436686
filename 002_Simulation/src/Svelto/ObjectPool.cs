using System;
using System.Collections.Generic;

public class ObjectPool<T> where T : class
{
	public void Preallocate(int poolIndex, int size, Func<T> onNew)
	{
		Stack<T> pool = GetPool(poolIndex);
		for (int i = 0; i < size; i++)
			pool.Push(onNew());
	}

	public void Preallocate(string poolName, int size, Func<T> onNew)
	{
		Stack<T> pool = GetPool(poolName);
		for (int i = 0; i < size; i++)
			pool.Push(onNew());
	}

	public T Use(int poolIndex, Func<T> onNew)
	{
		return Use(GetPool(poolIndex), onNew);
	}

	public T Use(string poolName, Func<T> onNew)
	{
		return Use(GetPool(poolName), onNew);
	}

	public virtual void Recycle(T obj, int poolIndex)
	{
		GetPool(poolIndex).Push(obj);
	}

	public virtual void Recycle(T obj, string poolName)
	{
		GetPool(poolName).Push(obj);
	}

	static T Use(Stack<T> pool, Func<T> onNew)
	{
		while (pool.Count > 0)
		{
			T obj = pool.Pop();
			if (IsAlive(obj))
				return obj;
		}

		return onNew();
	}

	static bool IsAlive(T obj)
	{
		UnityEngine.Object unityObject = obj as UnityEngine.Object;
		if (unityObject is object)
			return unityObject != null;

		return obj != null;
	}

	Stack<T> GetPool(int poolIndex)
	{
		Stack<T> pool;
		if (_indexedPools.TryGetValue(poolIndex, out pool) == false)
		{
			pool = new Stack<T>();
			_indexedPools.Add(poolIndex, pool);
		}

		return pool;
	}

	Stack<T> GetPool(string poolName)
	{
		Stack<T> pool;
		if (_namedPools.TryGetValue(poolName, out pool) == false)
		{
			pool = new Stack<T>();
			_namedPools.Add(poolName, pool);
		}

		return pool;
	}

	readonly Dictionary<int, Stack<T>> _indexedPools = new Dictionary<int, Stack<T>>();
	readonly Dictionary<string, Stack<T>> _namedPools = new Dictionary<string, Stack<T>>();
}
