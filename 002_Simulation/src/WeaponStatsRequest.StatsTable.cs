using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed partial class WeaponStatsRequest
{
	internal static Dictionary<int, WeaponStatsData> ParseWeaponStatsTable(Dictionary<string, Hashtable> table)
	{
		Dictionary<int, WeaponStatsData> stats = new Dictionary<int, WeaponStatsData>();
		foreach (KeyValuePair<string, Hashtable> entry in table)
		{
			stats[Convert.ToInt32(entry.Key)] = ParseWeaponStats(entry.Value);
		}
		return stats;
	}
}
