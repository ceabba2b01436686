/*
 * Returns two GameObjects, named first and second.
 */
using UnityEngine;

internal interface IPrefabSource
{
    GameObject GetFirstObject();
    GameObject GetSecondObject();
    GameObject GetPrefab() { return GetFirstObject(); }
    GameObject GetLocalPrefab() { return GetFirstObject(); }
    GameObject GetAlternatePrefab() { return GetSecondObject(); }
    GameObject GetRemotePrefab() { return GetSecondObject(); }
}
