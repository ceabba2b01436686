using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class CubeCatalog : ICubeRarityProvider, IInjectionListener
{
    readonly Dictionary<CubeTypeID, CubeRarityData> _forgeData = new Dictionary<CubeTypeID, CubeRarityData>();

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal ConfigProvider CubeTypes { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        RequestFactory.Create<CubeRarityRequest>()
            .SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, CubeRarityData>>(OnForgeDataLoaded, ErrorReporter2.ShowError))
            .Execute();
    }

    public List<CubeTypeID> GetCubeCompleteList()
    {
        return CubeTypes.GetCubeTypeIds() ?? new List<CubeTypeID>();
    }

    public CubeTypeData GetRowFromCubeType(CubeTypeID cubeType)
    {
        return CubeTypes.TryGetCubeTypeData(cubeType);
    }

    public long GetCubePrice(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_forgeData.TryGetValue(cubeType, out data))
            return data.forgeCost;

        return 0;
    }

    public Loot.CubeRarity GetCubeRarity(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_forgeData.TryGetValue(cubeType, out data))
            return data.rarity;

        return Loot.CubeRarity.Undefined;
    }

    public CubeForgeState GetCubeAvailability(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_forgeData.TryGetValue(cubeType, out data) && data.canBeForged)
            return CubeForgeState.Available;

        return CubeForgeState.Outdated;
    }

    void OnForgeDataLoaded(ReadOnlyDictionary<uint, CubeRarityData> forgeData)
    {
        _forgeData.Clear();
        foreach (KeyValuePair<uint, CubeRarityData> pair in forgeData)
            _forgeData[new CubeTypeID(pair.Key)] = pair.Value;
    }
}
