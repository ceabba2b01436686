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
    byte GetLevel();
    void SetLevel(byte value);
    void SetStyle(CubeColor value);

    CubeTypeID value { get { return GetCubeType(); } set { SetCubeType(value); } }

    void AddCubeSelectedListener(Action<CubeTypeID> listener) { AddCubeTypeChanged(listener); }
    void RemoveCubeSelectedListener(Action<CubeTypeID> listener) { RemoveCubeTypeChanged(listener); }
    CubeTypeID GetSelectedCube() { return GetCubeType(); }
    CubeTypeID GetCurrentlySelectedCube() { return GetCubeType(); }
    CubeTypeID GetNullBlock() { return GetCubeType(); }
    void FilterToCube(CubeTypeID cubeType) { SetCubeType(cubeType); }
    int GetRotationForFloaterBlock() { return GetCount(); }
    float GetDefaultMass() { return GetCount(); }
    void AddColorChangedListener(Action<byte> listener) { AddLevelChanged(listener); }
    void RemoveColorChangedListener(Action<byte> listener) { RemoveLevelChanged(listener); }
    byte GetCurrentColorIndex() { return GetLevel(); }
    void SetCurrentColorIndex(int index) { SetLevel((byte)index); }
    void SetCurrentColor(CubeColor color) { SetStyle(color); }
}
