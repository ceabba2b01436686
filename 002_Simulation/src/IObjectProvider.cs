/*
 * Returns a root GameObject from the implementing object.
 */
using UnityEngine;

internal interface IObjectProvider
{
    GameObject GetRootObject();
}
