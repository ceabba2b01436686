using System;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class LootCubeCollection : IInjectionListener
{
	private ReadOnlyDictionary<uint, CubeRarityData> _rarities;

	private bool _hasRarityData;

	[Inject]
	internal IServiceRequestFactory requestFactory { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		CubeRarityRequest request = requestFactory.Create<CubeRarityRequest>();
		request.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, CubeRarityData>>(new Action<ReadOnlyDictionary<uint, CubeRarityData>>(OnRaritiesLoaded)));
		((IServiceRequest)request).Execute();
	}

	private void OnRaritiesLoaded(ReadOnlyDictionary<uint, CubeRarityData> rarities)
	{
		_rarities = rarities;
		_hasRarityData = true;
	}

	public bool HasRarityData()
	{
		return _hasRarityData;
	}

	public Loot.CubeRarity GetCubeRarity(CubeTypeID cubeID)
	{
		CubeRarityData rarityData;
		if (_rarities.TryGetValue(cubeID.ID, out rarityData))
		{
			return rarityData.rarity;
		}
		return Loot.CubeRarity.Rare;
	}
}
