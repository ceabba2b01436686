/*
 * Pairs an ItemDefinition with a uint-to-uint dictionary, both stored by reference as passed.
 */
using System.Collections.Generic;

internal sealed class WeaponTargetMap
{
	public WeaponTargetMap(ItemDefinition source, Dictionary<uint, uint> mapping)
	{
		this.source = source;
		this.mapping = mapping;
	}

	public ItemDefinition source;

	public Dictionary<uint, uint> mapping;
}
