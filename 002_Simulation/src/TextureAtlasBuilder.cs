using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal static class TextureAtlasBuilder
{
	public static void Build(IDictionary<string, Texture2D> textures, out Texture2D atlas, out ReadOnlyDictionary<string, Rect> spriteRects)
	{
		int width = 0;
		int height = 0;
		foreach (Texture2D texture in textures.Values)
		{
			width += texture.width;
			height = Mathf.Max(height, texture.height);
		}
		atlas = new Texture2D(Mathf.Max(width, 1), Mathf.Max(height, 1));
		Dictionary<string, Rect> rects = new Dictionary<string, Rect>(System.StringComparer.OrdinalIgnoreCase);
		int offset = 0;
		foreach (KeyValuePair<string, Texture2D> entry in textures)
		{
			Texture2D texture = entry.Value;
			for (int x = 0; x < texture.width; x++)
			{
				for (int y = 0; y < texture.height; y++)
				{
					atlas.SetPixel(offset + x, y, texture.GetPixel(x, y));
				}
			}
			rects[entry.Key] = new Rect((float)offset / atlas.width, 0f, (float)texture.width / atlas.width, (float)texture.height / atlas.height);
			offset += texture.width;
		}
		atlas.Apply();
		spriteRects = new ReadOnlyDictionary<string, Rect>(rects);
	}
}
