using System.Collections.Generic;
using UnityEngine;

internal interface LobbyViewBase
{
	void SetAtlasData(Texture2D mainTexture, IDictionary<string, Rect> mainRects, Texture2D iconTexture, IDictionary<string, Rect> iconRects);
}
