/*
 * Shows an error dialog for an injected ErrorResponse. Once the dialog is closed it runs
 * SetSessionStateCommand with true and stops the injected tracker. Execute resumes the fire
 * controller, logs the localized title and picks the title and message, then blocks keyboard
 * shortcuts while the dialog is open. _handled makes the close work run at most once, whether it
 * comes from the dialog callback or from HandleSessionState with a non-null session.
 */
using System;
using Mothership;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Utility;

internal sealed partial class ShowErrorCommand : ICommand, IInjectableCommand<object>, IInjectableCommand
{
	private ErrorResponse _error;
	private bool _handled;

	[Inject]
	internal ScreenNavigator ShortCutController { private get; set; }
	[Inject]
	internal CommandBuilder ScreenBuilder { private get; set; }
	[Inject]
	internal MachineFireController InputManager { private get; set; }
	[Inject]
	internal PlayerTeamService NavigationService { private get; set; }
	[Inject]
	internal SessionData ScreenProvider { private get; set; }
	[Inject]
	internal CubeDamageHandler ProgressTracker { private get; set; }

	public ICommand Inject(object dependency)
	{
		// Any other dependency type leaves _error null.
		this._error = (dependency as ErrorResponse);
		return this;
	}
	public void Execute()
	{
		this.InputManager.Resume();
		Utility.Console.Log(ObfuscatedStrings.GetString(1517080496) + StringTableBase<StringTable>.Instance.GetString(this._error.Error.ToString() + ConfigKeys.PrimaryLookupKey));
		string title;
		string message;
		// Custom-string errors take their message from the response and a fixed localized title.
		// Other codes build two string-table keys from the code name: with the primary suffix for
		// the title and the secondary suffix for the message.
		if (this._error.Error == ErrorCode.STR_ERR_CUSTOM_STRING)
		{
			title = Localization.Get(ObfuscatedStrings.GetString(1517080461));
			message = this._error.CustomMessage;
		}
		else
		{
			title = StringTableBase<StringTable>.Instance.GetString(this._error.Error.ToString() + ConfigKeys.PrimaryLookupKey);
			message = StringTableBase<StringTable>.Instance.GetString(this._error.Error.ToString() + ConfigKeys.SecondaryLookupKey);
		}
		ErrorDialogData dialogData = new ErrorDialogData(title, message, StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), new Action(this.OnDialogClosed));
		this.ShortCutController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		ErrorReporter2.ShowError(dialogData, null, true);
	}
	private void ApplySessionState()
	{
		this.HandleSessionState(this.ScreenProvider.GetState());
	}
	private void HandleSessionState(PlayerDataResult session)
	{
		if (session != null)
		{
			this.OnDialogClosed();
		}
	}
	private void OnDialogClosed()
	{
		bool flag = !this._handled;
		if (flag)
		{
			this.ScreenBuilder.Build<SetSessionStateCommand>().Inject(true).Execute();
			this.ProgressTracker.Stop();
			this._handled = true;
		}
	}
}
