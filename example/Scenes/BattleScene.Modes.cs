// The battle's minimap corners and mode prefabs: the win and loss screens that the match end builds by name (their animation is art the
// host does not hold).
using UnityEngine;
using static SceneObjects;

public static partial class BattleScene
{
    // The minimap's corners in the world: the map's top left at the origin, its bottom right 100 m along x and z.
    static void MinimapCorners(MinimapView2 minimap)
    {
        minimap.worldTopLeft = Child(minimap.gameObject, "WorldTopLeft").transform;
        minimap.worldBottomRight = Child(minimap.gameObject, "WorldBottomRight").transform;
        minimap.worldBottomRight.position = new Vector3(100f, 0f, 100f);
    }

    static void RegisterModePrefabs()
    {
        Prefab(ObfuscatedStrings.GetString(1517141111)).AddComponent<Animation>();
        Prefab(ObfuscatedStrings.GetString(1517141049)).AddComponent<Animation>();
    }
}
