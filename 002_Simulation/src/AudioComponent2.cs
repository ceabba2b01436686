using UnityEngine;

internal interface AudioComponent2
{
    GameObject GetImpactShieldPrefab();
    GameObject GetImpactShieldPrefabEnemy();
    string GetImpactShieldAudioEvent();
    string GetImpactShieldAudioEventHitMe();
}
