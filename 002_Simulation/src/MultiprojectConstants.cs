using System.Collections.Generic;

internal static class MultiprojectConstants
{
	static readonly List<int> _defaultLoadout = new List<int>();

	public static List<int> GetDefaultLoadout()
	{
		return new List<int>(_defaultLoadout);
	}
}
