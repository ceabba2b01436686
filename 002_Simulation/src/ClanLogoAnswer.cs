using System.Collections.Generic;
using UnityEngine;

internal sealed class ClanLogoAnswer
{
	public readonly Texture2D Texture;

	public readonly IDictionary<string, Rect> SpriteRects;

	public ClanLogoAnswer(Texture2D texture, IDictionary<string, Rect> spriteRects)
	{
		Texture = texture;
		SpriteRects = spriteRects;
	}
}
