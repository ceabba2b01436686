/*
 * Name-indexed store of player data whose lookups ignore letter case. Subclasses replace the whole
 * store through OnDataReplaced. Readers get the live map, a live view of its values or a copied
 * list. Team and platoon lookups go through FindPlayerData, which throws for unknown names.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;

internal abstract class PlayerDataCache
{
    /// <summary>
    /// Keys compare case-insensitively, so "Alice" and "alice" are the same entry.
    /// </summary>
    protected Dictionary<string, PlayerDataDependency> playerDataByName = new Dictionary<string, PlayerDataDependency>(StringComparer.OrdinalIgnoreCase);

    public ICollection<PlayerDataDependency> GetAllPlayerData()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517070859));
        // Returns the dictionary's live value collection: it reflects later edits to this
        // dictionary but not a later replacement of it.
        return playerDataByName.Values;
    }

    public Dictionary<string, PlayerDataDependency> GetPlayerDataMap()
    {
        // Exposes the stored dictionary itself, so changes made by callers change this cache.
        return playerDataByName;
    }

    public List<PlayerDataDependency> GetPlayerDataList()
    {
        return new List<PlayerDataDependency>(playerDataByName.Values);
    }

    public uint GetTeamId(string playerName)
    {
        return (uint)FindPlayerData(playerName).TeamId;
    }

    public int GetPlatoonId(string playerName)
    {
        return FindPlayerData(playerName).PlatoonId;
    }

    protected virtual void OnDataReplaced(ReadOnlyDictionary<string, PlayerDataDependency> data)
    {
        if (data.isInitialized)
        {
            // Replaces rather than edits the store, so maps taken earlier keep the old data. Keys
            // that are equal apart from case make this copy throw.
            playerDataByName = new Dictionary<string, PlayerDataDependency>(data, StringComparer.OrdinalIgnoreCase);
        }
    }

    protected PlayerDataDependency FindPlayerData(string playerName)
    {
        PlayerDataDependency playerData;
        if (playerDataByName.TryGetValue(playerName, out playerData))
        {
            return playerData;
        }
        throw new Exception(ObfuscatedStrings.GetString(1517071836) + playerName);
    }
}
