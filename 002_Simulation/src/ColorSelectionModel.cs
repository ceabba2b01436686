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
    CubeColor GetStyle();

    CubeTypeID value { get { return GetCubeType(); } set { SetCubeType(value); } }

    void AddCubeSelectedListener(Action<CubeTypeID> listener) { AddCubeTypeChanged(listener); }
    void RemoveCubeSelectedListener(Action<CubeTypeID> listener) { RemoveCubeTypeChanged(listener); }
    void __n42bdbc51f3c0e8264a731a28(Action<CubeTypeID> listener) { AddCubeTypeChanged(listener); }
    void __naebd39ee71bc68b5400d6093(Action<CubeTypeID> listener) { RemoveCubeTypeChanged(listener); }
    CubeTypeID GetSelectedCube() { return GetCubeType(); }
    CubeTypeID GetCurrentlySelectedCube() { return GetCubeType(); }
    CubeTypeID GetNullBlock() { return GetCubeType(); }
    CubeTypeID __neeb5ccacc3ae1fb8bcb77ca1() { return GetCubeType(); }
    void FilterToCube(CubeTypeID cubeType) { SetCubeType(cubeType); }
    int GetRotationForFloaterBlock() { return GetCount(); }
    float GetDefaultMass() { return GetCount(); }
    int __n875efa6d275893aa3b591bf7() { return GetCount(); }
    void AddColorChangedListener(Action<byte> listener) { AddLevelChanged(listener); }
    void RemoveColorChangedListener(Action<byte> listener) { RemoveLevelChanged(listener); }
    byte GetCurrentColorIndex() { return GetLevel(); }
    int __na8942eedbb93b8a127dfeb64() { return GetLevel(); }
    void SetCurrentColorIndex(int index) { SetLevel((byte)index); }
    void SetCurrentColor(CubeColor color) { SetStyle(color); }
}
