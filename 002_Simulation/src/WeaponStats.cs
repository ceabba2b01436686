using System;

[Serializable]
internal sealed class WeaponStats
{
    public int StartCount;
    public int EndCount;
    public float StartFactor;
    public float EndFactor;
}
