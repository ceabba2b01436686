/*
 * Holds two texture atlases for the lobby player list, a main one and an icon one, each with a
 * dictionary of named rectangles; SetAtlasData replaces all four values together and the public
 * getters expose them. It also keeps a list of player list views that AddPlayer and RemovePlayer
 * maintain without duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class LobbyPlayerListAtlas : LobbyViewBase
{
    public LobbyPlayerListAtlas()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Texture2D GetMainTexture()
    {
        return mainTexture;
    }

    private void SetMainTexture(Texture2D a)
    {
        mainTexture = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDictionary<string, Rect> GetMainRects()
    {
        return mainRects;
    }

    private void SetMainRects(IDictionary<string, Rect> a)
    {
        mainRects = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Texture2D GetIconTexture()
    {
        return iconTexture;
    }

    private void SetIconTexture(Texture2D a)
    {
        iconTexture = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDictionary<string, Rect> GetIconRects()
    {
        return iconRects;
    }

    private void SetIconRects(IDictionary<string, Rect> a)
    {
        iconRects = a;
    }

    public void AddPlayer(LobbyPlayerListView a)
    {
        // The Contains check keeps each view at most once; it is a linear scan.
        if (!players.Contains(a))
        {
            players.Add(a);
        }
    }

    public void RemovePlayer(LobbyPlayerListView a)
    {
        if (players.Contains(a))
        {
            players.Remove(a);
        }
    }

    public void SetAtlasData(Texture2D a, IDictionary<string, Rect> b, Texture2D c, IDictionary<string, Rect> g)
    {
        // The dictionaries are stored by reference, so later changes the caller makes to them show
        // through the getters.
        SetMainTexture(a);
        SetMainRects(b);
        SetIconTexture(c);
        SetIconRects(g);
    }

    private Texture2D mainTexture;

    private IDictionary<string, Rect> mainRects;

    private Texture2D iconTexture;

    private IDictionary<string, Rect> iconRects;

    private readonly List<LobbyPlayerListView> players = new List<LobbyPlayerListView>();
}
