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
    CubeTypeData GetCube(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    CubeTypeData GetCubeTypeData(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    CubeTypeData GetCubeCatalogue(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    CubeTypeData GetCubeEntryForType(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    CubeTypeData GetCubeType(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    CubeTypeData GetCubeData(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    CubeTypeData GetPersistentCubeData(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    List<CubeTypeID> GetCubes() { return GetCubeTypeIds(); }
    BuildVisibility GetBuildVisibility(CubeTypeID cubeType) { return GetBuildModeVisibility(cubeType); }
    BuildVisibility GetVisibilityForStore(CubeTypeID cubeType) { return GetBuildModeVisibility(cubeType); }
    uint GetPowerCost(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    bool IsCubeUnlocked(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool CubeCanFunction(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool __n575b2561750755c629239b5b(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool IsSpreadExcluded(uint cubeId) { return TryGetCubeTypeData(new CubeTypeID(cubeId)).cubeData.isIndestructible; }
    uint GetCubeCost(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    uint GetCubeValue(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    uint GetCubeWeight(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    int PositionInt3FromBOMIndex(uint cubeId) { return GetHealth(cubeId); }
}
