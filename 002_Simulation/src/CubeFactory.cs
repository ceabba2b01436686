/*
 * Builds cube GameObjects. CreateCube takes an instance from the injected pool, keyed by the cube
 * type's ID, and places it at the given position and rotation. For that pool, BuildEditorCube
 * makes a new instance from the type prefab's editor cube model, parented under the layout root.
 * CreateGhostCube instead builds through the base CreateCubeInternal, then strips or keeps the
 * dummy parts and switches the cube to ghost colliders. CubePool must be injected before
 * CreateCube is called.
 */
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubeFactory : CubeFactoryBase, GameConfiguration, dwe
{
    private GameObjectPool _cubePool;

    [Inject]
    internal GameObjectPool CubePool
    {
        get { return _cubePool; }
        set { _cubePool = value; }
    }

    protected override bool UseEditorCube()
    {
        // Overrides the base class hook with a constant true.
        return true;
    }

    public GameObject CreateCube(CubeTypeID cubeType, Vector3 position, Quaternion rotation, TargetType targetType)
    {
        GameObject cube = GetPooledCube(cubeType);
        Transform cubeTransform = cube.transform;
        cubeTransform.position = position;
        cubeTransform.rotation = rotation;
        return cube;
    }

    public GameObject CreateGhostCube(CubeTypeID cubeType, bool keepDummyParts)
    {
        GameObject cube = CreateCubeInternal(cubeType, true);
        // Dummy parts are handled before the collider switch, so GetComponentInChildren never
        // finds a ghost collision component on a part that has already been destroyed.
        RemoveDummyParts(cube, keepDummyParts);
        SwitchToGhostColliders(cube);
        return cube;
    }

    private void RemoveDummyParts(GameObject cube, bool keepDummyParts)
    {
        DestroyOnDummyCube[] parts = cube.GetComponentsInChildren<DestroyOnDummyCube>();
        foreach (DestroyOnDummyCube part in parts)
        {
            if (!keepDummyParts)
            {
                // DestroyImmediate removes each part at once, so the cube returned by
                // CreateGhostCube already lacks them; with keepDummyParts true the loop changes
                // nothing.
                Object.DestroyImmediate(part.gameObject);
            }
        }
    }

    private void SwitchToGhostColliders(GameObject cube)
    {
        // Only the first GhostCubeSpecificCollision found in the children is switched; a cube
        // without one keeps its colliders unchanged.
        Mothership.GhostCubeSpecificCollision collision = cube.GetComponentInChildren<Mothership.GhostCubeSpecificCollision>();
        if (collision != null)
        {
            collision.SwitchToGhostCubeColliders();
        }
    }

    private GameObject GetPooledCube(CubeTypeID cubeType)
    {
        // The pool name is the numeric type ID as text, so all cubes of one type share one pool,
        // e.g. ID 42 uses pool "42".
        string poolName = cubeType.ID.ToString();
        GameObject cube = CubePool.Use(poolName, () => BuildEditorCube(cubeType));
        // Every returned cube is set active and renamed to its pool name, whatever state it was
        // stored in.
        cube.SetActive(true);
        cube.name = poolName;
        return cube;
    }

    private GameObject BuildEditorCube(CubeTypeID cubeType)
    {
        CubeTypeData cubeTypeData = CubeTypeRegistry.TryGetCubeTypeData(cubeType);
        // The built cube gets a fresh CubeInstance initialised from the prefab's, plus a
        // CubeColorUpdater, instead of being a copy of the whole prefab.
        CubeInstance prefabInstance = cubeTypeData.prefab.GetComponent<CubeInstance>();
        GameObject cube = GameObjectFactory.Build(prefabInstance.editorCube);
        CubeInstance instance = cube.AddComponent<CubeInstance>();
        instance.Init(prefabInstance);
        cube.AddComponent<Mothership.CubeColorUpdater>();
        cube.transform.parent = CubeLayoutRoot.GetInstance().GetRoot();
        return cube;
    }
}
