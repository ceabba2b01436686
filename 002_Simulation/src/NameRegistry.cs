/*
 * Maps integer ids to names. A second map remembers the last name registered for each id, and it
 * keeps that name after Unregister.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal sealed class NameRegistry
{
	public NameRegistry()
	{
	}

	/// <summary>
	/// Linear scan using case-insensitive ordinal comparison, so "Alpha" matches "ALPHA". The cost
	/// grows with the number of registered ids.
	/// </summary>
	public bool ContainsName(string name)
	{
		System.Collections.Generic.KeyValuePair<int, string> entry;
		using (System.Collections.Generic.Dictionary<int, string>.Enumerator enumerator = names.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				entry = enumerator.Current;
				if (entry.Value.Equals(name, System.StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
		}

		return false;
	}

	public void Register(int id, string name)
	{
		// Add throws if the id is already present. The lastNames indexer simply overwrites.
		names.Add(id, name);
		lastNames[id] = name;
	}

	public void Unregister(int id)
	{
		// Only the current map loses the id, so GetLastName still returns the old name afterwards.
		names.Remove(id);
	}

	public bool TryGetName(int id, out string name)
	{
		return names.TryGetValue(id, out name);
	}

	public string GetName(int id)
	{
		// Throws for unknown ids; TryGetName is the form that does not throw.
		return names[id];
	}

	public System.Collections.Generic.ICollection<string> GetAllNames()
	{
		// A live view of the dictionary's values, which reflects later changes.
		return names.Values;
	}

	public string GetLastName(int id)
	{
		return lastNames[id];
	}

	private System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>();

	private System.Collections.Generic.Dictionary<int, string> lastNames = new System.Collections.Generic.Dictionary<int, string>();
}
