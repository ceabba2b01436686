/*
 * Wraps a caller-supplied name-to-index dictionary, which it keeps by reference.
 */
using System.Collections.Generic;

internal sealed class NameIndexMap
{
	public readonly Dictionary<string, int> Indexes;

	public NameIndexMap(Dictionary<string, int> indexes)
	{
		Indexes = indexes;
	}
}
