using UnityEngine;

internal interface SettingsComponent
{
    CubeTargetInfo rotorData { get; }

    GameObject GetPrefab();
}
