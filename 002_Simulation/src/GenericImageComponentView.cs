using UnityEngine;

internal sealed class GenericImageComponentView : Robocraft.GUI.GenericComponentViewBase, IComponentView
{
	public UITexture texture;

	public void Setup()
	{
		if (texture == null)
		{
			texture = GetComponentInChildren<UITexture>();
		}
	}

	public void SetImage(Texture image)
	{
		if (texture != null)
		{
			texture.mainTexture = image;
		}
	}
}
