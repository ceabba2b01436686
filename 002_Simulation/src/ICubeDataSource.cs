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
}
