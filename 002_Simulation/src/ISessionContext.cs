using UnityEngine;
using Svelto.IoC;

internal sealed class ISessionContext : IGuiScreenView
{
	private MonoBehaviour _view;

	private bool _active;

	[Inject]
	internal GameSessionState ScreenNavigator { private get; set; }

	public void RegisterView(MonoBehaviour view)
	{
		_view = view;
		_view.gameObject.SetActive(_active);
	}

	public void OnSignal(object message)
	{
		if (message is ButtonType && (ButtonType)message == ButtonType.Close && _active)
		{
			if (ScreenNavigator != null)
				ScreenNavigator.CloseCurrentScreen(true);
			else
				Hide();
		}
	}

	public GuiScreens GetScreenType()
	{
		return GuiScreens.AvatarSelection;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.Default;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyEsc;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Popup;
	}

	public ScreenOpenResult Show()
	{
		_active = true;
		if (_view != null)
			_view.gameObject.SetActive(true);
		return ScreenOpenResult.Success;
	}

	public bool Hide()
	{
		_active = false;
		if (_view != null)
			_view.gameObject.SetActive(false);
		return true;
	}

	public bool IsActive()
	{
		return _active;
	}
}
