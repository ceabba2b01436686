/*
 * Returns two GameObjects, named first and second.
 */
using UnityEngine;

internal interface IPrefabSource
{
    GameObject GetFirstObject();
    GameObject GetSecondObject();
    GameObject GetPrefab();
    GameObject GetLocalPrefab();
    GameObject GetAlternatePrefab();
    GameObject GetRemotePrefab();
}
