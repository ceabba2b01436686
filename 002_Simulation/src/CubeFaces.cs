/*
 * Serializable set of six per-face boolean flags, assigned together by the constructor and
 * otherwise held in plain public fields.
 */
using System;

[Serializable]
internal sealed class CubeFaces
{
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public bool back;
    public bool front;

    public CubeFaces(bool up, bool down, bool left, bool right, bool back, bool front)
    {
        this.up = up;
        this.down = down;
        this.left = left;
        this.right = right;
        this.back = back;
        this.front = front;
    }
}
