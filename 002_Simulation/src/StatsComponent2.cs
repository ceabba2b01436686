using UnityEngine;

internal interface StatsComponent2
{
    GameObject GetImpactProtoniumPrefab();
    GameObject GetImpactProtoniumPrefabEnemy();

    GameObject GetPrefab() { return GetImpactProtoniumPrefab(); }
    GameObject GetFirstPerson() { return GetImpactProtoniumPrefab(); }
    GameObject __n31df4a3b487494439f19a15e() { return GetImpactProtoniumPrefab(); }
    GameObject GetAlternatePrefab() { return GetImpactProtoniumPrefabEnemy(); }
    GameObject GetThirdPerson() { return GetImpactProtoniumPrefabEnemy(); }
    GameObject __n094b9b1a56a1447f1e5703db() { return GetImpactProtoniumPrefabEnemy(); }
}
