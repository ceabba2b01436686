using System.Collections.Generic;

internal interface ConfigProvider
{
    int GetShields(uint cubeId);
    int GetHealth(uint cubeId);
    List<CubeTypeID> GetCubeTypeIds();
    CubeTypeData TryGetCubeTypeData(CubeTypeID cubeType);
    BuildVisibility GetBuildModeVisibility(CubeTypeID cubeType);
    uint GetCpuRating(CubeTypeID cubeType);
    ItemDescriptor GetItemDescriptor(CubeTypeID cubeType);
    ItemDescriptor GetItemDescriptorByHash(int hash);

    CubeTypeData this[CubeTypeID cubeType] { get { return TryGetCubeTypeData(cubeType); } }
    bool IsCubeUnlocked(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool CubeCanFunction(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool __n575b2561750755c629239b5b(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool IsSpreadExcluded(uint cubeId) { return TryGetCubeTypeData(new CubeTypeID(cubeId)).cubeData.isIndestructible; }
}
