/*
 * Holds one flag per cube face, all true by default and all set by the constructor; it is
 * serializable so Unity can store it.
 */
using UnityEngine;

[System.Serializable]
internal sealed class CubeOccludingFaces
{
    public bool up = true;
    public bool down = true;
    public bool left = true;
    public bool right = true;
    public bool back = true;
    public bool front = true;

    public CubeOccludingFaces(bool u, bool d, bool l, bool r, bool b, bool f)
    {
        up = u;
        down = d;
        left = l;
        right = r;
        back = b;
        front = f;
    }
}
