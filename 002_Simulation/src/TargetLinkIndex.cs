/*
 * Tracks links between ids per target type. withTargetMap maps each self to its target,
 * withSelfMap maps each target to its selves, and lastSelfMap keeps each self's latest target even
 * after RemoveGroup. A separate map holds one value per shot id, and static helpers derive even
 * and odd keys from an index.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class TargetLinkIndex
{
	private Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, int>> withTargetMap = new Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, int>>(default(TargetTypeComparer));

	private Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, List<int>>> withSelfMap = new Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, List<int>>>(default(TargetTypeComparer));

	private Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, int>> targetMapByAttacker = new Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, int>>(default(TargetTypeComparer));

	private Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, int>> lastSelfMap = new Dictionary<Simulation.Hardware.Weapons.TargetType, Dictionary<int, int>>(default(TargetTypeComparer));

	public void AddLink(Simulation.Hardware.Weapons.TargetType tType, int target, int self)
	{
		// The first link for a type creates all three per-type maps together. Later methods index
		// withSelfMap and lastSelfMap directly and rely on this.
		if (!withTargetMap.TryGetValue(tType, out var value))
		{
			value = (withTargetMap[tType] = new Dictionary<int, int>());
			withSelfMap[tType] = new Dictionary<int, List<int>>();
			lastSelfMap[tType] = new Dictionary<int, int>();
		}
		Dictionary<int, List<int>> dictionary = withSelfMap[tType];
		value[self] = target;
		lastSelfMap[tType][self] = target;
		if (!dictionary.ContainsKey(target))
		{
			dictionary.Add(target, new List<int>());
		}
		// Linking the same self to the same target twice adds it to the group list twice.
		dictionary[target].Add(self);
	}

	public void RemoveGroup(Simulation.Hardware.Weapons.TargetType tType, int target)
	{
		// Throws KeyNotFoundException for a type or target that was never linked. lastSelfMap is
		// left untouched, so GetValue still resolves the removed selves.
		Dictionary<int, List<int>> dictionary = withSelfMap[tType];
		Dictionary<int, int> dictionary2 = withTargetMap[tType];
		List<int> list = dictionary[target];
		foreach (int item in list)
		{
			dictionary2.Remove(item);
		}
		dictionary.Remove(target);
	}

	public bool HasLink(Simulation.Hardware.Weapons.TargetType tType, int target)
	{
		// Looks up self ids (withTargetMap keys), whatever the parameter name suggests. An unknown
		// type gives false.
		if (withTargetMap.TryGetValue(tType, out var value))
		{
			return value.ContainsKey(target);
		}
		return false;
	}

	public IList<int> GetGroup(Simulation.Hardware.Weapons.TargetType tType, int target)
	{
		return withSelfMap[tType][target].AsReadOnly();
	}

	public int GetValue(Simulation.Hardware.Weapons.TargetType tType, int attacker)
	{
		// An id found in neither map is reported, and the lastSelfMap lookup below then throws.
		if (!withTargetMap[tType].ContainsKey(attacker) && !lastSelfMap[tType].ContainsKey(attacker))
		{
			ErrorReporter.Report(ObfuscatedStrings.GetString(1517053264), attacker.ToString(), UnityEngine.StackTraceUtility.ExtractStackTrace(), null);
		}
		// The live link is preferred. For example, after AddLink(t, 5, 9) and RemoveGroup(t, 5),
		// GetValue(t, 9) still returns 5 from lastSelfMap.
		return withTargetMap[tType].TryGetValue(attacker, out var value) ? value : lastSelfMap[tType][attacker];
	}

	public void SetSecondaryValue(Simulation.Hardware.Weapons.TargetType tType, int shotId, int target)
	{
		if (!targetMapByAttacker.TryGetValue(tType, out var value))
		{
			value = (targetMapByAttacker[tType] = new Dictionary<int, int>());
		}
		value[shotId] = target;
	}

	public int GetSecondaryValue(Simulation.Hardware.Weapons.TargetType tType, int shotId)
	{
		// Throws if the type or shot id was never set, whereas GetSecondaryCount returns 0 for an
		// unseen type.
		return targetMapByAttacker[tType][shotId];
	}

	public int GetSecondaryCount(Simulation.Hardware.Weapons.TargetType tType)
	{
		if (targetMapByAttacker.TryGetValue(tType, out var value))
		{
			return value.Count;
		}
		return 0;
	}

	/// <summary>
	/// For example, index 3 gives even key 6 and odd key 7, and IsEvenKeyOf(3, 6) is true.
	/// </summary>
	public static int ToEvenKey(int index)
	{
		return index * 2;
	}

	public static int ToOddKey(int index)
	{
		return index * 2 + 1;
	}

	public static bool IsEvenKeyOf(int index, int parentIndex)
	{
		return parentIndex == ToEvenKey(index);
	}
}
