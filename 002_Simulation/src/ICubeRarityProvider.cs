internal interface ICubeRarityProvider
{
    long GetCubePrice(CubeTypeID cubeType);
    Loot.CubeRarity GetCubeRarity(CubeTypeID cubeType);
    CubeForgeState GetCubeAvailability(CubeTypeID cubeType);

    long this[CubeTypeID cubeType] { get { return GetCubePrice(cubeType); } }
}
