using UnityEngine;

internal sealed class CubeColor
{
    readonly Color32 _primary;
    readonly Color32 _secondary;
    readonly Color32 _tertiary;
    readonly bool _flag;

    public CubeColor(Color32 primary, Color32 secondary, Color32 tertiary, bool flag)
    {
        _primary = primary;
        _secondary = secondary;
        _tertiary = tertiary;
        _flag = flag;
    }

    public Color32 GetPrimaryColor()
    {
        return _primary;
    }

    public Color32 GetSecondaryColor()
    {
        return _secondary;
    }

    public Color32 GetTertiaryColor()
    {
        return _tertiary;
    }

    public bool GetFlag()
    {
        return _flag;
    }

}
