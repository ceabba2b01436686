// The cube types' assets (data, not art), each registered under its cube id as the client loads it: the prefab's
// CubeInstance with its editor and simulation cubes (a box each, painted by the prefab's colour updater), and what the
// client reads from the asset, its category and a connection point on each face.
using UnityEngine;
using static SceneObjects;

internal static class CubeAssets
{
    public static void RegisterPrefabs()
    {
        Cube(1, CubeCategory.Chassis);
        Wheel(Cube(2, CubeCategory.Driving).simulationCube);
        GameObject plasma = Cube(3, CubeCategory.Hardware).simulationCube;
        plasma.AddComponent<Simulation.Hardware.Weapons.Plasma.PlasmaWeaponEntityDescriptorHolder>();
        var plasmaWeapon = plasma.AddComponent<Simulation.Hardware.Weapons.Plasma.PlasmaWeaponMonoBehaviour>();
        plasmaWeapon.impactSuccessfulPrefab = plasmaWeapon.impactSuccessfulPrefab_E = plasmaWeapon.impactShieldPrefab = plasmaWeapon.impactShieldPrefab_E
            = plasmaWeapon.impactSelfPrefab = plasmaWeapon.impactProtoniumPrefab = plasmaWeapon.impactProtoniumPrefab_E = plasmaWeapon.impactFusionShieldPrefab
            = plasmaWeapon.impactFusionShieldPrefab_E = plasmaWeapon.secondaryImpactPrefab = plasmaWeapon.secondaryImpactPrefab_E = Prefab("3 impact");
        plasma.AddComponent<Simulation.Hardware.Weapons.BaseWeaponMonoBehaviour>();
        plasma.AddComponent<AimStats>();
        GameObject empModule = Cube(7, CubeCategory.Hardware).simulationCube;
        empModule.AddComponent<Simulation.Hardware.Modules.EmpModuleEntityDescriptorHolder>();
        empModule.AddComponent<Simulation.Hardware.BaseModuleMonoBehaviour>();
    }

    // A wheel's movement part, on the simulation cube where the movement engines find it.
    static void Wheel(GameObject cube)
    {
        CubeWheel wheel = cube.AddComponent<CubeWheel>();
        wheel.wheelCollider = cube.AddComponent<WheelCollider>();
        wheel.maxTorque = 10f;
        wheel.maxRPM = 100f;
        wheel.currentMaxSpeed = 10f;
    }

    public static CubeInstance Cube(uint id, CubeCategory category)
    {
        GameObject prefab = Prefab(id.ToString());
        prefab.AddComponent<Mothership.CubeColorUpdater>();
        CubeInstance cube = prefab.AddComponent<CubeInstance>();
        cube.editorCube = Box(prefab, id + " editor");
        cube.simulationCube = Box(prefab, id + " simulation");
        cube.cubeData.category = category;
        foreach (Vector3 face in new[] { Vector3.up, Vector3.down, Vector3.left, Vector3.right, Vector3.forward, Vector3.back })
            cube.cubeData.connectionPoints.Add(new ConnectionPoint { direction = face });
        return cube;
    }

    static GameObject Box(GameObject prefab, string name)
    {
        GameObject box = Child(prefab, name);
        box.AddComponent<BoxCollider>();
        box.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
        box.GetComponent<MeshRenderer>().material.SetColor(ObfuscatedStrings.GetString(1517066059), Color.white);
        return box;
    }
}
