using UnityEngine;

internal sealed class TopBarBuildMode : MonoBehaviour
{
	public UIButton recyclerButton;

	public UIButton forgeButton;

	public void Show()
	{
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void DisableRecyclerAndForge()
	{
		recyclerButton.isEnabled = false;
		forgeButton.isEnabled = false;
	}
}
