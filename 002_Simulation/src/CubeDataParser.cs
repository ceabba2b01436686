using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal static class CubeDataParser
{
	public static Dictionary<CubeTypeID, BuildableItemData> ParseCubeTypes(Dictionary<string, Hashtable> cubeData)
	{
		Dictionary<CubeTypeID, BuildableItemData> cubeTypes = new Dictionary<CubeTypeID, BuildableItemData>();
		foreach (KeyValuePair<string, Hashtable> entry in cubeData)
		{
			uint id = uint.Parse(entry.Key);
			cubeTypes[new CubeTypeID(id)] = new BuildableItemData(id, 1, 1, default(ItemCategory), 0u, false, 0u, false, false, 0u, null, null, false,
				default(ItemSize), 0, true, 0u, default(BuildVisibility), true);
		}
		return cubeTypes;
	}
}
