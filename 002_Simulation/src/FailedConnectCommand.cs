using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class FailedConnectCommand : ICommand, IInjectableCommand
{
	private ErrorDialogData dialogData;

	private string reason;

	private bool confirmed;

	public FailedConnectCommand()
	{
		dialogData = new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517141416)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517141224)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), new System.Action(OnConfirm));
	}

	[Inject]
	public ScreenNavigator ShortCutController { private get; set; }

	[Inject]
	public CommandBuilder Factory { private get; set; }

	[Inject]
	public GameOutcome PlayerQuery { private get; set; }

	public ICommand Inject(object failureReason)
	{
		reason = failureReason as string;
		return this;
	}

	public void Execute()
	{
		if (PlayerQuery.IsSet())
		{
			return;
		}
		ErrorReporter.Report(ObfuscatedStrings.GetString(1517141192), reason, null, null);
		ShortCutController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		ErrorReporter2.ShowError(dialogData, reason, true);
	}

	private void OnConfirm()
	{
		if (!confirmed)
		{
			Factory.Build<SetSessionStateCommand>().Execute();
			confirmed = true;
		}
	}
}
