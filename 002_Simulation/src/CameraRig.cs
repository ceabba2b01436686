using System;
using System.Collections.Generic;

internal interface CameraRig
{
    void AddCountListener(Action<CubeTypeID, UInt32> listener);
    void WhenLoaded(Action action);
    void Load(Action callback = null);
    HashSet<uint> GetNewCubeIds();
    UInt32 GetOwnedCount(CubeTypeID cubeID);
    UInt32 GetAvailableCount(CubeTypeID cubeID);
    UInt32 GetCubeSpoiled(CubeTypeID cubeID);
    UInt32 GetUsedCount(CubeTypeID cubeID);
    void ConsumeOne(CubeTypeID cubeID);
    void ReleaseOne(CubeTypeID cubeID);
    void Consume(CubeTypeID cubeID, UInt32 count);
    void ResetUsed();
    void AddOwned(CubeTypeID cubeID, UInt32 count);
    void SetOwned(CubeTypeID cubeID, UInt32 count);
    bool IsOwned(CubeTypeID cubeID);
}
