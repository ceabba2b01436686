using UnityEngine;

internal struct ColliderInfo
{
    public bool uod;
    public bool uoe;
    public bool uof;
    public bool uog;
    public BoundsBase uoh;
    public Bounds uoi;
}
