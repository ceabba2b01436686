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
			Hashtable data = entry.Value;
			BuildableItemData item = new BuildableItemData(id, Read(data, "itemWidth", 1), Read(data, "itemHeight", 1), (ItemCategory)Read(data, "itemCategory", 0),
				(uint)Read(data, "itemMass", 0), Read(data, "itemIsLocked", false), (uint)Read(data, "itemDurability", 0), Read(data, "itemIsHidden", false),
				Read(data, "itemIsPowered", false), (uint)Read(data, "itemCost", 0), data["itemProperties"] as Dictionary<string, object>, data["itemLabel"] as string,
				Read(data, "itemIsDefault", false), (ItemSize)Read(data, "itemSize", 0), Read(data, "itemSlots", 0), Read(data, "itemIsBuildable", true),
				(uint)Read(data, "itemLevel", 0), (BuildVisibility)Read(data, "itemVisibility", 0), Read(data, "itemIsRevealed", true));
			cubeTypes[new CubeTypeID(id)] = item;
		}
		return cubeTypes;
	}

	static T Read<T>(Hashtable data, string key, T fallback)
	{
		object value = data[key];
		return value == null ? fallback : (T)Convert.ChangeType(value, typeof(T));
	}
}
