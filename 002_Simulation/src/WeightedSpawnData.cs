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

	public Dictionary<int, Dictionary<uint, uint>> ykr()
	{
		return GetWeights();
	}

	public float ykt()
	{
		return GetTotalWeight();
	}

	public void yku(float value)
	{
		SetTotalWeight(value);
	}

	public WeightedSpawnData(Dictionary<int, Dictionary<uint, uint>> weights, float totalWeight)
	{
		SetWeights(weights);
		SetTotalWeight(totalWeight);
	}
}
