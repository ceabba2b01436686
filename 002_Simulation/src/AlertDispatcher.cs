/*
 * Queues alerts in static fields that any code can set through the public static setters, then
 * shows them through an injected InfoDialogueScreen. Each TryShowPending call opens at most one
 * dialog. It checks the sources in a fixed order: reward or kick, then warning, then a custom
 * title and body, then notice. A shown dialog sets isShowing, and the dialog's close callback
 * clears it again. IsReady reports that flag, but TryShowPending does not check it itself.
 */
using System;
using Svelto.IoC;

internal sealed class AlertDispatcher
{
	public AlertDispatcher()
	{
	}

	[Inject]
	public InfoDialogueScreen PopupService
	{
		private get
		{
			return this.popupService;
		}
		set
		{
			this.popupService = value;
		}
	}

	private static bool HasReward()
	{
		return AlertDispatcher.rewardPending;
	}

	public static void SetReward(bool value)
	{
		AlertDispatcher.rewardPending = value;
	}

	private static bool HasKick()
	{
		return AlertDispatcher.kickPending;
	}

	public static void SetKick(bool value)
	{
		AlertDispatcher.kickPending = value;
	}

	private static bool HasWarning()
	{
		return AlertDispatcher.warningPending;
	}

	public static void SetWarning(bool value)
	{
		AlertDispatcher.warningPending = value;
	}

	private static bool HasNotice()
	{
		return AlertDispatcher.noticePending;
	}

	public static void SetNotice(bool value)
	{
		AlertDispatcher.noticePending = value;
	}

	private static string GetTitle()
	{
		return AlertDispatcher.title;
	}

	public static void SetTitle(string value)
	{
		AlertDispatcher.title = value;
	}

	private static string GetBody()
	{
		return AlertDispatcher.body;
	}

	public static void SetBody(string value)
	{
		AlertDispatcher.body = value;
	}

	public bool IsReady()
	{
		return !this.isShowing;
	}

	/// <summary>
	/// Returns true when a dialog was opened and false when nothing was pending. The reward, kick,
	/// warning and notice branches clear their flags before showing. The title and body pair is
	/// cleared only when its dialog closes, so calling again before then shows it a second time.
	/// </summary>
	public bool TryShowPending()
	{
		if (AlertDispatcher.HasReward() || AlertDispatcher.HasKick())
		{
			this.isShowing = true;
			// Kick is read before both flags are cleared. When reward and kick are both set, the
			// kick text is chosen and the reward alert is dropped in the same step.
			bool wasKicked = AlertDispatcher.HasKick();
			bool cleared = false;
			AlertDispatcher.SetKick(cleared);
			AlertDispatcher.SetReward(cleared);
			string dialogTitle = StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517053646));
			StringTable stringTable = StringTableBase<StringTable>.Instance;
			string key;
			if (wasKicked)
			{
				key = ObfuscatedStrings.GetString(1517053621);
			}
			else
			{
				key = ObfuscatedStrings.GetString(1517053594);
			}
			// Every branch uses the same button-label key. This close callback only resets
			// isShowing.
			this.PopupService.ShowInfo(new ErrorDialogData(dialogTitle, stringTable.GetString(key), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), delegate
			{
				this.isShowing = false;
			}));
			return true;
		}
		if (AlertDispatcher.HasWarning())
		{
			this.isShowing = true;
			AlertDispatcher.SetWarning(false);
			// OnDialogClosed has the same effect as the inline callbacks in the other branches.
			this.PopupService.ShowInfo(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517040650)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517041645)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), new Action(this.OnDialogClosed)));
			return true;
		}
		if (!string.IsNullOrEmpty(AlertDispatcher.GetBody()))
		{
			this.isShowing = true;
			// Each '&' in the stored title and body becomes a line break, so "A&B" shows on two
			// lines. The converted text is written back to the static fields.
			AlertDispatcher.SetTitle(AlertDispatcher.GetTitle().Replace('&', '\n'));
			AlertDispatcher.SetBody(AlertDispatcher.GetBody().Replace('&', '\n'));
			// Only a non-empty body makes this branch run, so a title on its own never opens a
			// dialog. Both strings are emptied only once the dialog closes.
			this.PopupService.ShowInfo(new ErrorDialogData(AlertDispatcher.GetTitle(), AlertDispatcher.GetBody(), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), delegate
			{
				AlertDispatcher.SetTitle(string.Empty);
				AlertDispatcher.SetBody(string.Empty);
				this.isShowing = false;
			}));
			return true;
		}
		if (AlertDispatcher.HasNotice())
		{
			this.isShowing = true;
			AlertDispatcher.SetNotice(false);
			this.PopupService.ShowInfo(new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517053566)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517053543)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), delegate
			{
				this.isShowing = false;
			}));
			return true;
		}
		return false;
	}

	private void OnDialogClosed()
	{
		this.isShowing = false;
	}

	/// <summary>
	/// True from the moment a dialog is shown until its close callback runs. IsReady returns the
	/// negation.
	/// </summary>
	private bool isShowing;

	private InfoDialogueScreen popupService;

	/// <summary>
	/// The static fields are shared by every instance. Only TryShowPending reads them, through the
	/// private getters.
	/// </summary>
	private static bool rewardPending;

	private static bool kickPending;

	private static bool warningPending;

	private static bool noticePending;

	private static string title;

	private static string body;
}
