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
    CubeTypeData __n4a87a9b9029a20da16cbb3ac(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType); }
    List<CubeTypeID> GetCubes() { return GetCubeTypeIds(); }
    BuildVisibility GetBuildVisibility(CubeTypeID cubeType) { return GetBuildModeVisibility(cubeType); }
    BuildVisibility GetVisibilityForStore(CubeTypeID cubeType) { return GetBuildModeVisibility(cubeType); }
    uint GetPowerCost(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    uint __nb71f951e68abef591918589c(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    ItemDescriptor __ndf54b0192b5fd6279828d395(CubeTypeID cubeType) { return GetItemDescriptor(cubeType); }
    ItemDescriptor __ne6a750bed3c8cab19d75c548(int hash) { return GetItemDescriptorByHash(hash); }
    bool IsCubeUnlocked(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool CubeCanFunction(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool __n575b2561750755c629239b5b(CubeTypeID cubeType) { return TryGetCubeTypeData(cubeType) != null; }
    bool IsSpreadExcluded(uint cubeId) { return TryGetCubeTypeData(new CubeTypeID(cubeId)).cubeData.isIndestructible; }
    uint GetCubeCost(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    uint GetCubeValue(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    uint GetCubeWeight(CubeTypeID cubeType) { return GetCpuRating(cubeType); }
    int PositionInt3FromBOMIndex(uint cubeId) { return GetHealth(cubeId); }
    int __nb429c6f72516297a1a57a7ea(uint cubeId) { return GetHealth(cubeId); }
    int __n934f94566a9b84721f82aa87(uint cubeId) { return GetShields(cubeId); }
}
