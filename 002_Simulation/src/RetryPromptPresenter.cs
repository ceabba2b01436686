/*
 * Shows a retry dialog from the tick loop. Show records the interval and callback, and the next
 * Tick after Activate opens the dialog once. Confirming the dialog resets the state and passes
 * true to the callback.
 */
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.Ticker;

internal sealed partial class RetryPromptPresenter : ITickable
{
	private int interval;
	private System.Action<bool> onClosed;
	private PromptState state;
	private bool isActive = false;
	private InfoDialogueScreen popupService;

	[Inject]
	public InfoDialogueScreen PopupService
	{
		private get { return popupService; }
		set { popupService = value; }
	}

	internal void Activate()
	{
		isActive = true;
	}

	internal void Show(int interval, System.Action<bool> timeOutAction)
	{
		this.interval = interval;
		onClosed = timeOutAction;
		state = PromptState.Pending;
	}

	public void Tick(float unitTime)
	{
		if (isActive == false)
			return;

		// Pending is set only by Show; moving to Shown keeps later ticks from reopening the dialog
		// until Close sets Idle.
		if (state == PromptState.Pending)
		{
			ShowPrompt();
			state = PromptState.Shown;
		}
	}

	private void ShowPrompt()
	{
		string mainMessage;

		// An interval of exactly 1 selects one template and every other value, including 0,
		// selects another; both replace the same placeholder with the interval.
		if (interval == 1)
			mainMessage = StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517082175), ObfuscatedStrings.GetString(1517082147), interval.ToString());
		else
			mainMessage = StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517082120), ObfuscatedStrings.GetString(1517082147), interval.ToString());

		var infoPanelData = new ErrorDialogData(
			StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517083117)), 
			mainMessage, 
			StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), 
			Confirmed);

		PopupService.ShowInfo(infoPanelData);
	}

	private void Close(bool didConfirm)
	{
		state = PromptState.Idle;
		onClosed(didConfirm);
	}

	void Confirmed()
	{
		Close(true);
	}
}
