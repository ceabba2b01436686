internal interface ICubeRarityProvider
{
    long GetCubePrice(CubeTypeID cubeType);
    Loot.CubeRarity GetCubeRarity(CubeTypeID cubeType);
    CubeForgeState GetCubeAvailability(CubeTypeID cubeType);
}
