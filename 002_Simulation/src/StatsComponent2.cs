using UnityEngine;

internal interface StatsComponent2
{
    GameObject GetImpactProtoniumPrefab();
    GameObject GetImpactProtoniumPrefabEnemy();
}
