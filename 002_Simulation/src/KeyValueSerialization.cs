/*
 * A Serializable key and value pair kept in public fields.
 */
using System;

[Serializable]
public struct KeyValueSerialization<TKey, TVal>
{
	public TKey Key;
	public TVal Value;
}
