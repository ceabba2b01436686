/*
 * Empty component with no fields or methods; it only tags a GameObject.
 */
using UnityEngine;

internal sealed class CubeCentrePosition : MonoBehaviour
{
}
