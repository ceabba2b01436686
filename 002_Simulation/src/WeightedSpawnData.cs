/*
 * Pairs a nested weight table (an int key mapping to a uint-to-uint map) with a float total. After
 * construction, callers can replace the total but not the table reference, which GetWeights
 * returns directly.
 */
using System.Collections.Generic;

internal sealed class WeightedSpawnData
{
	private Dictionary<int, Dictionary<uint, uint>> weights;

	private float totalWeight;

	public Dictionary<int, Dictionary<uint, uint>> GetWeights()
	{
		return weights;
	}

	private void SetWeights(Dictionary<int, Dictionary<uint, uint>> value)
	{
		weights = value;
	}

	public float GetTotalWeight()
	{
		return totalWeight;
	}

	public void SetTotalWeight(float value)
	{
		totalWeight = value;
	}

	public WeightedSpawnData(Dictionary<int, Dictionary<uint, uint>> weights, float totalWeight)
	{
		SetWeights(weights);
		SetTotalWeight(totalWeight);
	}
}
