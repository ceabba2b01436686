using System;

internal interface ColorSelectionModel
{
    void AddCubeTypeChanged(Action<CubeTypeID> value);
    void RemoveCubeTypeChanged(Action<CubeTypeID> value);
    void AddLevelChanged(Action<byte> value);
    void RemoveLevelChanged(Action<byte> value);
    CubeTypeID GetCubeType();
    void SetCubeType(CubeTypeID value);
    int GetCount();
    float GetDefaultMass();
    byte GetLevel();
    void SetLevel(byte value);
    void SetStyle(CubeColor value);
    CubeColor GetStyle();
}
