using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class CubeRecycleCache : ICubeDataSource, IInjectionListener
{
    readonly Dictionary<CubeTypeID, CubeRarityData> _recycleData = new Dictionary<CubeTypeID, CubeRarityData>();
    Action _onChanged = delegate { };

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        Load();
    }

    public CubeRecycleState GetCubeInfo(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_recycleData.TryGetValue(cubeType, out data) && data.canBeRecycled)
            return CubeRecycleState.Normal;

        return CubeRecycleState.NotRecyclable;
    }

    public long GetCubeCost(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_recycleData.TryGetValue(cubeType, out data))
            return data.recycleCost;

        return 0;
    }

    public long GetCubeSellPrice(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_recycleData.TryGetValue(cubeType, out data))
            return data.forgeCost;

        return 0;
    }

    public Loot.CubeRarity GetCubeRarity(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_recycleData.TryGetValue(cubeType, out data) && data.canBeRecycled)
            return data.rarity;

        return Loot.CubeRarity.Undefined;
    }

    public int GetCubeLevel(CubeTypeID cubeType)
    {
        CubeRarityData data;
        if (_recycleData.TryGetValue(cubeType, out data))
            return (int)data.batch;

        return 0;
    }

    public bool HasCubes()
    {
        return _recycleData.Count > 0;
    }

    public void SubscribeChanged(Action callback)
    {
        if (callback != null)
            _onChanged += callback;

        Load();
    }

    void Load()
    {
        RequestFactory.Create<CubeRarityRequest>()
            .SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, CubeRarityData>>(OnRecycleDataLoaded, ErrorReporter2.ShowError))
            .Execute();
    }

    void OnRecycleDataLoaded(ReadOnlyDictionary<uint, CubeRarityData> recycleData)
    {
        _recycleData.Clear();
        foreach (KeyValuePair<uint, CubeRarityData> pair in recycleData)
            _recycleData[new CubeTypeID(pair.Key)] = pair.Value;

        _onChanged();
    }
}
