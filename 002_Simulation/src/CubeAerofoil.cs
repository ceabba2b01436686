using UnityEngine;

internal sealed class CubeAerofoil : MonoBehaviour
{
    public CubeFace facingDirection;
    public int xInputDir;
    public int yInputDir;
}
