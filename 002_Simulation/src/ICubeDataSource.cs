/*
 * Looks up recycle state, cost, sell price, rarity and level by CubeTypeID, reports whether any
 * cubes exist and accepts a change callback.
 */

internal interface ICubeDataSource
{
    CubeRecycleState GetCubeInfo(CubeTypeID cubeType);

    long GetCubeCost(CubeTypeID cubeType);
    long GetCubeSellPrice(CubeTypeID cubeType);
    Loot.CubeRarity GetCubeRarity(CubeTypeID cubeType);
    int GetCubeLevel(CubeTypeID cubeType);

    bool HasCubes();

    void SubscribeChanged(System.Action callback);

    void Refresh(System.Action callback) { SubscribeChanged(callback); }
    Loot.CubeRarity __n1533f3cdad0f213899662e82(CubeTypeID cubeType) { return GetCubeRarity(cubeType); }
    long __nc90e8022c68df5e069801865(CubeTypeID cubeType) { return GetCubeCost(cubeType); }
    long __n481d7dd690dec535672145cf(CubeTypeID cubeType) { return GetCubeSellPrice(cubeType); }
    int __nd565ccc8efa72e9706f73393(CubeTypeID cubeType) { return GetCubeLevel(cubeType); }
    Loot.CubeRarity GetRarityForCubeType(CubeTypeID cubeType) { return GetCubeRarity(cubeType); }
}
