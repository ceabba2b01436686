internal interface ICubeRarityProvider
{
    long GetCubePrice(CubeTypeID cubeType);
    Loot.CubeRarity GetCubeRarity(CubeTypeID cubeType);
    CubeForgeState GetCubeAvailability(CubeTypeID cubeType);

    long this[CubeTypeID cubeType] { get { return GetCubePrice(cubeType); } }
    long __nad60c9d68592fdf2c7e461d4(CubeTypeID cubeType) { return GetCubePrice(cubeType); }
    Loot.CubeRarity GetElementalRarityForType(CubeTypeID cubeType) { return GetCubeRarity(cubeType); }
}
