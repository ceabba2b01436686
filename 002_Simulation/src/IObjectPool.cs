/*
 * An object pool where each pool is addressed by either an int id or a string name. Use and
 * Preallocate take an allocator that creates objects.
 */
using System;

public interface IObjectPool<T>
{
	void Recycle(T o, int poolId);

	void Recycle(T o, string poolName);

	void Preallocate(string name, int size, Func<T> allocator);

	void Preallocate(int id, int size, Func<T> allocator);

	T Use(string poolName, Func<T> allocator);

	T Use(int poolId, Func<T> allocator);
}
