/*
 * Read-only access to the regularParent GameObject.
 */
using UnityEngine;

interface IParentProvider
{
    GameObject regularParent { get; }
}
