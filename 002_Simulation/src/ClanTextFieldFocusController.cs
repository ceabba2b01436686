/*
 * Suspends keyboard shortcuts and input while a clan text field is being edited, and unfocuses
 * that field when the clan screen closes.
 */
using Svelto.IoC;

internal sealed class ClanTextFieldFocusController
{
	private Mothership.GUI.Clan.EditableTextFieldView _editableTextFieldView;
	private ShortCutMode _shortCutMode;
	private bool _input;

	[Inject]
	internal ShortCutService ShortCutManager
	{
		private get;
		set;
	}

	[Inject]
	internal VisibilityState InputState
	{
		private get;
		set;
	}

	public void SetTextField(Mothership.GUI.Clan.EditableTextFieldView editableTextFieldView)
	{
		_editableTextFieldView = editableTextFieldView;
	}

	public void DisableKeyboardInput()
	{
		// Saves the current shortcut mode and input state so RestoreKeyboardInput can put them
		// back; calling Restore without a prior Disable restores the fields' default values.
		_shortCutMode = ShortCutManager.GetShortCutMode();
		ShortCutManager.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		_input = InputState.IsEnabled;
		InputState.IsEnabled = false;
	}

	public void RestoreKeyboardInput()
	{
		// Restoring is skipped while any UI input still has focus, which leaves keyboard input
		// off.
		if (!UICamera.inputHasFocus)
		{
			ShortCutManager.SetShortCutMode(_shortCutMode);
			InputState.IsEnabled = _input;
		}
	}

	public void OnSocialMessage(object parameter)
	{
		if (parameter is Mothership.SocialMessage)
		{
			Mothership.SocialMessage message = parameter as Mothership.SocialMessage;
			if (message.messageDispatched == Mothership.SocialMessageType.ClanScreenClosed)
			{
				_editableTextFieldView.UnfocusTextField();
			}
		}
	}
}
