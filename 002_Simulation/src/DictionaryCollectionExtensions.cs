/*
 * Copies the keys or values of a Dictionary or ReadOnlyDictionary into a new array sized to the
 * collection's Count. Each overload allocates once and fills the array with CopyTo from index 0.
 * An empty collection yields a zero-length array.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal static class DictionaryCollectionExtensions
{
	public static TKey[] ToArray<TKey, TValue>(this Dictionary<TKey, TValue>.KeyCollection keyCollection)
	{
		TKey[] array = new TKey[keyCollection.Count];
		keyCollection.CopyTo(array, 0);
		return array;
	}

	public static TValue[] ToArray<TKey, TValue>(this Dictionary<TKey, TValue>.ValueCollection valueCollection)
	{
		TValue[] array = new TValue[valueCollection.Count];
		valueCollection.CopyTo(array, 0);
		return array;
	}

	public static TKey[] ToArray<TKey, TValue>(this ReadOnlyDictionary<TKey, TValue>.KeyCollection keyCollection)
	{
		TKey[] array = new TKey[keyCollection.Count];
		keyCollection.CopyTo(array, 0);
		return array;
	}

	public static TValue[] ToArray<TKey, TValue>(this ReadOnlyDictionary<TKey, TValue>.ValueCollection valueCollection)
	{
		TValue[] array = new TValue[valueCollection.Count];
		valueCollection.CopyTo(array, 0);
		return array;
	}
}
