using System.Collections.Generic;

/// <summary>
/// Plain data holder pairing a start and end index with a sprite list.
/// </summary>
sealed class UiSpriteGroup
{
    public int StartIndex;
    public int EndIndex;
    public List<UISprite> Sprites;
}
