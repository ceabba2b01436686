/*
 * Grouped lookup from int keys to uint-to-uint maps, built empty or from bytes, or replaced whole
 * through ApplyTable.
 */
using System.Collections.Generic;

internal sealed class NestedUintMap : GroupedLookupData
{
	public NestedUintMap() : base(new Dictionary<int, Dictionary<uint, uint>>())
	{
	}

	public NestedUintMap(byte[] data) : base(data)
	{
	}

	public void ApplyTable(Dictionary<int, Dictionary<uint, uint>> table)
	{
		this.SetEntries(table);
	}
}
