using System;
using System.Collections.Generic;
using Mothership;
using Svelto.IoC;

internal sealed class InfoDialogueScreen : IGuiScreenView
{
	private readonly Queue<ErrorDialogData> _pendingDialogs = new Queue<ErrorDialogData>();

	private GenericInfoDialogue _dialogue;

	private bool _active;

	[Inject]
	internal GameSessionState ScreenService { private get; set; }

	public void SetView(GenericInfoDialogue dialogue)
	{
		_dialogue = dialogue;
		_dialogue.graphicHolder.SetActive(false);
		if (_active)
			ShowNext();
	}

	public void ShowInfo(ErrorDialogData data)
	{
		_pendingDialogs.Enqueue(data);
		if (_active)
		{
			if (_dialogue != null && !_dialogue.graphicHolder.activeSelf)
				ShowNext();
		}
		else if (ScreenService != null)
			ScreenService.ShowScreen(GuiScreens.Info);
		else
			Show();
	}

	public GuiScreens GetScreenType()
	{
		return GuiScreens.Info;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.SameAsPrevious;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.NoKeyboardInputAllowed;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Popup;
	}

	public ScreenOpenResult Show()
	{
		_active = true;
		ShowNext();
		return ScreenOpenResult.Success;
	}

	public bool Hide()
	{
		_active = false;
		if (_dialogue != null)
			_dialogue.graphicHolder.SetActive(false);
		return true;
	}

	public bool IsActive()
	{
		return _active;
	}

	private void ShowNext()
	{
		if (_dialogue == null || _pendingDialogs.Count == 0)
			return;

		ErrorDialogData data = _pendingDialogs.Dequeue();
		bool hasSecondButton = !string.IsNullOrEmpty(data.GetSecondButtonText());
		_dialogue.title.text = data.GetTitle();
		_dialogue.bodyText.text = data.GetMessage();
		_dialogue.okButtonText.text = data.GetButtonText();
		_dialogue.okButton.onClicked = CloseThen(data.GetButtonAction());
		_dialogue.cancelButton.gameObject.SetActive(hasSecondButton);
		if (hasSecondButton)
		{
			_dialogue.cancelButtonText.text = data.GetSecondButtonText();
			_dialogue.cancelButton.onClicked = CloseThen(data.GetSecondButtonAction());
		}
		_dialogue.graphicHolder.SetActive(true);
	}

	private Action CloseThen(Action action)
	{
		return delegate
		{
			_dialogue.graphicHolder.SetActive(false);
			if (action != null)
				action();
			if (_pendingDialogs.Count > 0)
				ShowNext();
			else if (ScreenService != null)
				ScreenService.CloseCurrentScreen(true);
			else
				Hide();
		};
	}
}
