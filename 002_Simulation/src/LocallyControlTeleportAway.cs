/*
 * An empty MonoBehaviour with no fields or methods, usable as a marker.
 */
using UnityEngine;

internal sealed class LocallyControlTeleportAway : MonoBehaviour
{
}
