/*
 * Holds two texture atlases, each paired with a dictionary from string key to UV Rect. SetAtlases
 * stores all four references together, and the getters hand them back unchanged, so each getter
 * returns null until SetAtlases has run.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class AtlasData
{
    Texture2D __mainTexBrush;
    IDictionary<string, Rect> __mainTexBrushUVMappings;
    Texture2D __mainTexEachFrameFont;
    IDictionary<string, Rect> __mainTexEachFrameFontUVMappings;

    public Texture2D GetMainTexture()
    {
        return __mainTexBrush;
    }

    void SetMainTexBrush(Texture2D value)
    {
        __mainTexBrush = value;
    }

    public IDictionary<string, Rect> GetMainRects()
    {
        return __mainTexBrushUVMappings;
    }

    void SetMainTexBrushUVMappings(IDictionary<string, Rect> value)
    {
        __mainTexBrushUVMappings = value;
    }

    public Texture2D GetSecondaryTexture()
    {
        return __mainTexEachFrameFont;
    }

    void SetMainTexEachFrameFont(Texture2D value)
    {
        __mainTexEachFrameFont = value;
    }

    public IDictionary<string, Rect> GetSecondaryRects()
    {
        return __mainTexEachFrameFontUVMappings;
    }

    void SetMainTexEachFrameFontUVMappings(IDictionary<string, Rect> value)
    {
        __mainTexEachFrameFontUVMappings = value;
    }

    /// <summary>
    /// This is the only way to fill the fields, because the four setters are private. The
    /// dictionaries are stored as the caller's own objects, so later changes to them show through
    /// GetMainRects and GetSecondaryRects.
    /// </summary>
    internal void SetAtlases(Texture2D textureBrush, IDictionary<string, Rect> brushUvMap, Texture2D textureEachFrame,
        IDictionary<string, Rect> animationUvMap)
    {
        SetMainTexBrush(textureBrush);
        SetMainTexBrushUVMappings(brushUvMap);
        SetMainTexEachFrameFont(textureEachFrame);
        SetMainTexEachFrameFontUVMappings(animationUvMap);
    }
}
