using UnityEngine;

internal sealed class GenericTextLabelComponentView : MonoBehaviour, IComponentView
{
	public UILabel textLabel;

	public void Setup()
	{
		if (textLabel == null)
		{
			textLabel = GetComponentInChildren<UILabel>();
		}
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void ReparentOnly(Transform newParent)
	{
		Vector3 localPosition = base.transform.localPosition;
		Vector3 localScale = base.transform.localScale;
		base.transform.parent = newParent;
		base.transform.localPosition = localPosition;
		base.transform.localScale = localScale;
	}

	public void SetTextLabel(string text)
	{
		textLabel.text = text;
	}
}
