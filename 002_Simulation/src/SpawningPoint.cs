/*
 * Marks a spawn point in the Scene view with a yellow wire sphere of radius 5.4 around its
 * position.
 */
using System;
using UnityEngine;

/// A simple script that shows the spawning point location in the Scene view.
public sealed class SpawningPoint : MonoBehaviour
{
    [NonSerialized]
    public bool isOutsideFusionShield;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(base.transform.position, 5.4f);
    }
}
