using System.Collections.Generic;

internal interface ConfigProvider
{
    int GetShields(uint cubeId);
    int GetHealth(uint cubeId);
    int PositionInt3FromBOMIndex(uint cubeId);
    List<CubeTypeID> GetCubeTypeIds();
    CubeTypeData TryGetCubeTypeData(CubeTypeID cubeType);
    BuildVisibility GetBuildModeVisibility(CubeTypeID cubeType);
    uint GetCpuRating(CubeTypeID cubeType);
    ItemDescriptor GetItemDescriptor(CubeTypeID cubeType);
    ItemDescriptor GetItemDescriptorByHash(int hash);
    bool ContainsCubeTypeId(CubeTypeID cubeType);
    bool IsIndestructible(uint cubeId);
}
