using System.Collections.Generic;
using UnityEngine;

internal interface LobbyViewBase
{
	void SetAtlasData(Texture2D mainTexture, IDictionary<string, Rect> mainRects, Texture2D iconTexture, IDictionary<string, Rect> iconRects);

	void __ndb679681ea56bfabde3d97fd(Texture2D mainTexture, IDictionary<string, Rect> mainRects, Texture2D iconTexture, IDictionary<string, Rect> iconRects)
	{
		SetAtlasData(mainTexture, mainRects, iconTexture, iconRects);
	}
}
