using UnityEngine;

internal sealed class GenericTextLabelComponentView : Robocraft.GUI.GenericComponentViewBase, IComponentView
{
	public UILabel textLabel;

	public void Setup()
	{
		if (textLabel == null)
		{
			textLabel = GetComponentInChildren<UILabel>();
		}
	}

	public void SetTextLabel(string text)
	{
		textLabel.text = text;
	}
}
