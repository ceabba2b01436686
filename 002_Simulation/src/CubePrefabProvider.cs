/*
 * Returns the scene object of the cube at a grid position in a player entity's cube world, or null
 * when that cube's die timeout has expired. The checked variant also returns null unless the
 * entity has a player link and the linked entity is active. Prefab simulation objects are cached
 * per cube type.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubePrefabProvider
{
    [Inject]
    public ConfigProvider CubeFactory { private get; set; }
    
    [Inject]
    public TargetHandlerRegistry CubeRegistry { private get; set; }

    [Inject]
    public ActiveTargetChecker CubeLookup { private get; set; }

    [Inject]
    public TargetLinkIndex CubeRules { private get; set; }

    readonly Dictionary<CubeTypeID, GameObject> cubePrefabData = new Dictionary<CubeTypeID, GameObject>();

    public GameObject GetCheckedCubeObject(Byte3 position, int entityID)
    {
        if (!CubeRules.HasLink(TargetType.Player, entityID))
        {
            return null;
        }
        // Activity is checked on the linked id, while the cube world is still looked up with the
        // caller's entityID.
        int versusEntityID = CubeRules.GetValue(TargetType.Player, entityID);
        if (!CubeLookup.IsActive(TargetType.Player, versusEntityID))
        {
            return null;
        }
        CubeWorld cubeWorld = CubeRegistry.Get(TargetType.Player, entityID);
        CubeCell cell = cubeWorld.GetCubeEntry(position);
        // An expired die timeout means the cube is treated as gone, so no object is handed out
        // even though the cell exists.
        if (cell.GetStatus().HasLeftDieTimeoutExpired())
        {
            return null;
        }
        return cell.GetGameObject();
    }

    public GameObject GetCubeObject(Byte3 position, int entityID)
    {
        CubeWorld cubeWorld = CubeRegistry.Get(TargetType.Player, entityID);
        CubeCell cell = cubeWorld.GetCubeEntry(position);
        if (cell.GetStatus().HasLeftDieTimeoutExpired())
        {
            return null;
        }
        return cell.GetGameObject();
    }

    /// <summary>
    /// The first request for a type reads the prefab's CubeInstance and stores its simulationCube;
    /// later requests for that type return the cached object without touching the config provider.
    /// </summary>
    GameObject GetCubePrefab(CubeTypeID typeID)
    {
        if (cubePrefabData.ContainsKey(typeID))
        {
            return cubePrefabData[typeID];
        }
        var prefab = CubeFactory.TryGetCubeTypeData(typeID).prefab;
        var cubeInstance = prefab.GetComponent<CubeInstance>();
        var simulationCube = cubeInstance.simulationCube;
        cubePrefabData.Add(typeID, simulationCube);
        return simulationCube;
    }
}
