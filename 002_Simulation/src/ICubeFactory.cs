/*
 * Configuration contract that also creates a cube GameObject from a CubeTypeID and a flag.
 */
using Type = System.Type;
using GameObject = UnityEngine.GameObject;

internal interface ICubeFactory:GameConfiguration
{
    GameObject CreateCube(CubeTypeID cubeType,
                                            bool flag);
}
