using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class PauseMenuWidgetMothership : MonoBehaviour, IViewBinding, IInjectionListener, IChainListener
{
	[Inject]
	internal IGuiScreen pauseMenu { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		(pauseMenu as PauseMenuScreen).BindView(this);
	}

	public void Listen(object message)
	{
		if (message is ButtonType)
			(pauseMenu as PauseMenuScreen).HandleButton((ButtonType)message);
	}

	public enum eca
	{
		ncu,
		ncw
	}

	public GameObject menuPanel;

	public GameObject onlineButtons;

	public GameObject offlineButtons;

	public GameObject confirmQuitDialog;

	public void Show(eca mode)
	{
		base.gameObject.SetActive(true);
		SetActive(menuPanel, true);
		SetActive(onlineButtons, mode == eca.ncw);
		SetActive(offlineButtons, mode == eca.ncu);
	}

	public void Hide()
	{
		ShowConfirmQuitDialog(false);
		SetActive(menuPanel, false);
		base.gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return base.gameObject.activeSelf;
	}

	public void ShowConfirmQuitDialog(bool show)
	{
		SetActive(confirmQuitDialog, show);
	}

	private static void SetActive(GameObject target, bool active)
	{
		if (target != null)
		{
			target.SetActive(active);
		}
	}
}
