using System.Collections.Generic;

internal sealed class dmp
{
	public dmp(float duration, Dictionary<InGameStatId, float> statValues, Dictionary<InGameStatId, float> statMultipliers, uint secondaryCount, uint primaryCount, float thirdValue, float firstValue, float secondValue, float lastValue)
	{
		this.duration = duration;
		this.statValues = statValues;
		this.statMultipliers = statMultipliers;
		this.secondaryCount = secondaryCount;
		this.primaryCount = primaryCount;
		this.thirdValue = thirdValue;
		this.firstValue = firstValue;
		this.secondValue = secondValue;
		this.lastValue = lastValue;
	}

	public CampaignRobotList CastToOriginalList()
	{
		return new CampaignRobotList();
	}

	public readonly float duration;

	public readonly Dictionary<InGameStatId, float> statValues;

	public readonly Dictionary<InGameStatId, float> statMultipliers;

	public readonly uint secondaryCount;

	public readonly uint primaryCount;

	public readonly float thirdValue;

	public readonly float firstValue;

	public readonly float secondValue;

	public readonly float lastValue;
}
