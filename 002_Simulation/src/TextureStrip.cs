using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal static class TextureStrip
{
	public static void GetTexutureStrip(IDictionary<string, Texture2D> textures, out Texture2D strip, out ReadOnlyDictionary<string, Rect> slotRects)
	{
		TextureAtlasBuilder.Build(textures, out strip, out slotRects);
	}
}
