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
			cubeTypes[new CubeTypeID(id)] = new BuildableItemData(Read(data, CubeDataParameterCode.ItemId, id), Read(data, CubeDataParameterCode.ItemWidth, 1),
				Read(data, CubeDataParameterCode.ItemHeight, 1), (ItemCategory)Read(data, CubeDataParameterCode.ItemCategory, 0),
				Read(data, CubeDataParameterCode.ItemMass, 0u), Read(data, CubeDataParameterCode.ItemIsLocked, false),
				Read(data, CubeDataParameterCode.ItemDurability, 0u), Read(data, CubeDataParameterCode.ItemIsHidden, false),
				Read(data, CubeDataParameterCode.ItemIsPowered, false), Read(data, CubeDataParameterCode.ItemCost, 0u),
				data[(byte)CubeDataParameterCode.ItemProperties] as Dictionary<string, object>, data[(byte)CubeDataParameterCode.ItemLabel] as string,
				Read(data, CubeDataParameterCode.ItemIsDefault, false), (ItemSize)Read(data, CubeDataParameterCode.ItemSize, 0),
				Read(data, CubeDataParameterCode.ItemSlots, 0), Read(data, CubeDataParameterCode.ItemIsBuildable, true),
				Read(data, CubeDataParameterCode.ItemLevel, 0u), (BuildVisibility)Read(data, CubeDataParameterCode.ItemVisibility, 0),
				Read(data, CubeDataParameterCode.ItemIsRevealed, true));
		}
		return cubeTypes;
	}

	static T Read<T>(Hashtable data, CubeDataParameterCode key, T absent)
	{
		object value = data[(byte)key];
		return value == null ? absent : (T)Convert.ChangeType(value, typeof(T));
	}
}
