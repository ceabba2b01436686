/*
 * Compares ItemCategory values directly and hashes each by its underlying integer.
 */
using System.Collections.Generic;
using Simulation;

internal struct ItemCategoryComparer : IEqualityComparer<ItemCategory>
{
	public bool Equals(ItemCategory a, ItemCategory b)
	{
		return a == b;
	}

	public int GetHashCode(ItemCategory category)
	{
		return (int)category;
	}
}
