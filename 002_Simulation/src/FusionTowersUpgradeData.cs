/// <summary>
/// Holds a protonivity multiplier and bonus, both set once by a constructor. The second constructor
/// copies both values from another instance.
/// </summary>
public class FusionTowersUpgradeData
{
	public FusionTowersUpgradeData(float protonivity, float bonusProtonivity)
	{
		this.protonivityMultiplier = protonivity;
		this.protonivityBonus = bonusProtonivity;
	}
	
	public FusionTowersUpgradeData(FusionTowersUpgradeData fusionTowersUpgradeData)
	{
		this.protonivityMultiplier = fusionTowersUpgradeData.protonivityMultiplier;
		this.protonivityBonus = fusionTowersUpgradeData.protonivityBonus;
	}

	public float protonivityMultiplier { get; private set; }
	public float protonivityBonus { get; private set; }
}
