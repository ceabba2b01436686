using System;
using UnityEngine;

[Serializable]
internal sealed class CubeTypeData
{
    public GameObject prefab;
    public PersistentCubeData cubeData = new PersistentCubeData();
    public string nameStrKey;
    public string spriteName;
    public bool active = true;

    public CubeTypeData()
    {
    }

    public CubeTypeData(CubeTypeData source)
    {
        prefab = source.prefab;
        cubeData = new PersistentCubeData();
        cubeData.CloneFrom(source.cubeData);
        cubeData.cubeType = source.cubeData.cubeType;
        nameStrKey = source.nameStrKey;
        spriteName = source.spriteName;
    }
}
