using System;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class PauseMenuWidgetSimulation : MonoBehaviour, IViewBinding, IInjectionListener, IChainListener
{
	[Inject]
	internal IGuiScreen pauseMenu { private get; set; }

	private Action<ButtonType> _onButtonPressed = delegate { };

	void IInjectionListener.OnDependenciesInjected()
	{
		if (pauseMenu is PauseMenuController2)
		{
			(pauseMenu as PauseMenuController2).BindWidget(this);
			_onButtonPressed = (pauseMenu as PauseMenuController2).OnButtonPressed;
		}
		else if (pauseMenu is PauseMenuComponent)
		{
			(pauseMenu as PauseMenuComponent).BindWidget(this);
			_onButtonPressed = (pauseMenu as PauseMenuComponent).OnButtonPressed;
		}
		else if (pauseMenu is PauseMenuComponent2)
		{
			(pauseMenu as PauseMenuComponent2).BindView(this);
			_onButtonPressed = (pauseMenu as PauseMenuComponent2).OnButtonPressed;
		}
	}

	public void Listen(object message)
	{
		if (message is ButtonType)
			_onButtonPressed((ButtonType)message);
	}

	public enum ecc
	{
		None,
		Normal,
		Classic,
		ChooseRespawn,
		Tutorial
	}

	public enum Visibility
	{
		Full,
		NoCloseButton
	}

	public enum PauseMenuState
	{
		Options
	}

	public GameObject menuPanel;

	public GameObject closeButton;

	public GameObject respawnButton;

	public GameObject tutorialButtons;

	public GameObject optionsPanel;

	public GameObject confirmQuitDialog;

	public GameObject confirmSelfDestructDialog;

	public UIButton[] selfDestructClassicButtons = new UIButton[0];

	public void Show(ecc mode)
	{
		SetActive(respawnButton, mode == ecc.ChooseRespawn);
		SetActive(tutorialButtons, mode == ecc.Tutorial);
		SetActive(closeButton, true);
		Show();
	}

	public void Show(Visibility visibility)
	{
		SetActive(closeButton, visibility == Visibility.Full);
		Show();
	}

	public void Show(PauseMenuState state)
	{
		SetActive(optionsPanel, state == PauseMenuState.Options);
		Show();
	}

	public void Hide()
	{
		ShowConfirmQuitDialog(false);
		ShowClassicConfirmSelfDestructDialog(false);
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

	public void ShowClassicConfirmSelfDestructDialog(bool show)
	{
		SetActive(confirmSelfDestructDialog, show);
	}

	private void Show()
	{
		base.gameObject.SetActive(true);
		SetActive(menuPanel, true);
	}

	private static void SetActive(GameObject target, bool active)
	{
		if (target != null)
		{
			target.SetActive(active);
		}
	}
}
