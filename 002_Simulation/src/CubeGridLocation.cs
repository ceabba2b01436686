/*
 * Holds a cube's grid position as a Byte3 on its GameObject.
 */
using UnityEngine;

internal sealed class CubeGridLocation : MonoBehaviour
{
    public Byte3 gridLocation;
}
