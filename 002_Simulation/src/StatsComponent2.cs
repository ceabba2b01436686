using UnityEngine;

internal interface StatsComponent2
{
    GameObject GetImpactProtoniumPrefab();
    GameObject GetImpactProtoniumPrefabEnemy();

    GameObject GetPrefab() { return GetImpactProtoniumPrefab(); }
    GameObject GetFirstPerson() { return GetImpactProtoniumPrefab(); }
    GameObject GetAlternatePrefab() { return GetImpactProtoniumPrefabEnemy(); }
    GameObject GetThirdPerson() { return GetImpactProtoniumPrefabEnemy(); }
}
