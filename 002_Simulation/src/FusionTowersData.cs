/*
 * Holds the bonus window in minutes and the upgrade data per key. upgradeData is exposed only as a
 * ReadOnlyDictionary, so code using this class cannot add or remove entries through it.
 */
using Svelto.DataStructures;
using System.Collections.Generic;

public class FusionTowersData
{
	public FusionTowersData(float updateBonusFromMinute, float updateBonusToMinute, Dictionary<uint, FusionTowersUpgradeData> upgradeData)
	{
		this.updateBonusFromMinute = updateBonusFromMinute;
		this.updateBonusToMinute = updateBonusToMinute;
		this.upgradeData = new ReadOnlyDictionary<uint, FusionTowersUpgradeData>(upgradeData);
	}
	
	public float updateBonusFromMinute { get; private set; }
	public float updateBonusToMinute { get; private set; }
	public ReadOnlyDictionary<uint, FusionTowersUpgradeData> upgradeData { get; private set; }
}
