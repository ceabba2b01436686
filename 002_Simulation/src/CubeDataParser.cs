using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal static class CubeDataParser
{
	public static Dictionary<CubeTypeID, BuildableItemData> ParseCubeTypes(Dictionary<string, Hashtable> cubeData)
	{
		Dictionary<CubeTypeID, BuildableItemData> cubeTypes = new Dictionary<CubeTypeID, BuildableItemData>();
		return cubeTypes;
	}
}
