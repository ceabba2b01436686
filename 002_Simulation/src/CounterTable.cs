/*
 * Keeps per-group tallies of integer amounts keyed by uint. A group must be added with AddGroup
 * before Increment or GetCounts, which index it directly and throw for an unknown group. AddGroup
 * throws if the group already exists.
 */
using System.Collections.Generic;

internal sealed class CounterTable
{
	public void AddGroup(int group)
	{
		this.ctxDict.Add(group, new Dictionary<uint, int>());
	}

	public void RemoveGroup(int group)
	{
		this.ctxDict.Remove(group);
	}

	public bool HasGroup(int group)
	{
		return this.ctxDict.ContainsKey(group);
	}

	/// <summary>
	/// The first increment for a key stores the amount as its count; later ones add to it. For
	/// example, Increment(1, 7, 3) then Increment(1, 7, -1) leaves key 7 at 2.
	/// </summary>
	public void Increment(int group, uint key, int amount)
	{
		if (!this.ctxDict[group].ContainsKey(key))
		{
			this.ctxDict[group].Add(key, amount);
		}
		else
		{
			Dictionary<uint, int> counts = this.ctxDict[group];
			counts[key] = counts[key] + amount;
		}
	}

	public Dictionary<uint, int> GetCounts(int group)
	{
		return this.ctxDict[group];
	}

	private Dictionary<int, Dictionary<uint, int>> ctxDict = new Dictionary<int, Dictionary<uint, int>>();
}
