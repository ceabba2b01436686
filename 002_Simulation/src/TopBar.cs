using UnityEngine;

internal sealed class TopBar : MonoBehaviour
{
	private TopBarStyle displayStyle = TopBarStyle.Default;

	public void Show()
	{
		base.gameObject.SetActive(displayStyle != TopBarStyle.OffScreen);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return base.gameObject.activeSelf;
	}

	public void SetDisplayStyle(TopBarStyle style)
	{
		if (style == TopBarStyle.SameAsPrevious)
			return;

		displayStyle = style;
		if (style == TopBarStyle.OffScreen)
			Hide();
	}
}
