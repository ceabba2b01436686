// The battle's spawning points, minimap corners and mode prefabs: the win and loss screens that the match end builds
// by name (their animation is art the host does not hold), the module prefabs built by name (the shield, the EMP locators
// with their range and stun time).
using UnityEngine;
using static SceneObjects;

public static partial class BattleScene
{
    // Each team's spawning points under the context, the first team's along -x and the second's along +x.
    static void SpawnPoints(GameObject context)
    {
        for (int team = 0; team < 2; team++)
        {
            TeamSpawnPoints spawnPoints = Widget<TeamSpawnPoints>(context, "SpawnPoints" + team);
            spawnPoints.teamId = team;
            for (int point = 0; point < 2; point++)
                Widget<SpawningPoint>(spawnPoints.gameObject, "SpawningPoint" + point).transform.position = new Vector3((team * 2 - 1) * (20f + 10f * point), 0f, 0f);
        }
    }

    // The minimap's corners in the world, mirrored along x as the minimap shows it: the map's top left 100 m along x,
    // its bottom right 100 m along z.
    static void MinimapCorners(MinimapView2 minimap)
    {
        minimap.worldTopLeft = Child(minimap.gameObject, "WorldTopLeft").transform;
        minimap.worldBottomRight = Child(minimap.gameObject, "WorldBottomRight").transform;
        minimap.worldTopLeft.position = new Vector3(100f, 0f, 0f);
        minimap.worldBottomRight.position = new Vector3(0f, 0f, 100f);
    }

    static void RegisterModePrefabs()
    {
        Prefab(ObfuscatedStrings.GetString(1517141111)).AddComponent<Animation>();
        Prefab(ObfuscatedStrings.GetString(1517141049)).AddComponent<Animation>();
        Prefab(ObfuscatedStrings.GetString(1517135236)).AddComponent<ShieldEntity>();
        foreach (int locator in new[] { 1517135633, 1517135615 })
        {
            GameObject prefab = Prefab(ObfuscatedStrings.GetString(locator));
            prefab.AddComponent<Simulation.EmpTargetingLocatorEntityDescriptorHolder>();
            Simulation.EmpTargetingLocatorMonoBehaviour empLocator = prefab.AddComponent<Simulation.EmpTargetingLocatorMonoBehaviour>();
            empLocator.rangeMeters = 5f;
            empLocator.stunDurationSeconds = 3f;
        }
        RegisterStatsPrefab();
    }
}
