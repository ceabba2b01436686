/*
 * Drives the pause menu screen for the GUI screen system. Show picks a widget mode from a
 * session-state check, shows the bound widget, turns the pause state on and raises onShown;
 * Hide hides the widget and turns the pause state off. HandleButton turns menu buttons into
 * quit confirmation, leaving the match, quitting the application or resuming. BindView must supply
 * a PauseMenuWidgetMothership before Show, Hide or HandleButton is used.
 */
using System;
using System.Collections.Generic;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

internal sealed class PauseMenuScreen : IComponent, IGuiScreenView, IGuiScreen
{
	private PauseMenuWidgetMothership mothership;

	private Action onShown;

	private PauseStateService pauseStateService;

	private GameSessionState sessionState;

	private CommandBuilder commandBuilder;

	private PlatformInfo platformInfo;

	/// <summary>
	/// Shared no-op, so onShown is never null and can be invoked without a check, even after every
	/// added handler is removed.
	/// </summary>
	private static Action emptyAction;

	public PauseMenuScreen()
	{
		// Created by the first instance and reused by all later ones.
		if (PauseMenuScreen.emptyAction == null)
		{
			PauseMenuScreen.emptyAction = new Action(PauseMenuScreen.DoNothing);
		}
		this.onShown = PauseMenuScreen.emptyAction;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddOnShown(Action a)
	{
		this.onShown = (Action)Delegate.Combine(this.onShown, a);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveOnShown(Action a)
	{
		this.onShown = (Action)Delegate.Remove(this.onShown, a);
	}

	[Inject]
	public PauseStateService ScreenState
	{
		private get
		{
			return this.pauseStateService;
		}
		set
		{
			this.pauseStateService = value;
		}
	}

	[Inject]
	public GameSessionState OnlineState
	{
		private get
		{
			return this.sessionState;
		}
		set
		{
			this.sessionState = value;
		}
	}

	[Inject]
	internal CommandBuilder CommandFactory
	{
		private get
		{
			return this.commandBuilder;
		}
		set
		{
			this.commandBuilder = value;
		}
	}

	[Inject]
	internal PlatformInfo CommandRunner
	{
		private get
		{
			return this.platformInfo;
		}
		set
		{
			this.platformInfo = value;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public GuiScreens GetScreenType()
	{
		return GuiScreens.PauseMenu;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public TopBarStyle GetTopBarStyle()
	{
		// The same session-state check also picks the widget mode in Show and the QuitGame action.
		if (this.OnlineState.IsInBuildMode())
		{
			return TopBarStyle.OffScreen;
		}
		return TopBarStyle.Default;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyEsc;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsExclusive()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsOverlay()
	{
		return false;
	}

	public void SetPartyOpen(bool a)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsInventoryOpen()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Mampswap;
	}

	public void SetMothership(PauseMenuWidgetMothership a)
	{
		this.mothership = a;
	}

	public void BindView(IViewBinding a)
	{
		// The as cast leaves the field null if the binding is another type, and later calls on it
		// then throw.
		this.SetMothership(a as PauseMenuWidgetMothership);
	}

	public ScreenOpenResult Show()
	{
		PauseMenuWidgetMothership.eca mode = (this.OnlineState.IsInBuildMode() ? PauseMenuWidgetMothership.eca.ncw : PauseMenuWidgetMothership.eca.ncu);
		this.mothership.Show(mode);
		this.ScreenState.SetPaused(true);
		this.onShown();
		return ScreenOpenResult.Show;
	}

	/// <summary>
	/// Despite the name, this closes the menu: it hides the widget, turns the pause state off and
	/// always returns true.
	/// </summary>
	public bool Hide()
	{
		this.mothership.Hide();
		this.ScreenState.SetPaused(false);
		return true;
	}

	public bool IsActive()
	{
		// Unity's overloaded null comparison also treats a destroyed widget as missing.
		return !(this.mothership == null) && this.mothership.IsActive();
	}

	private void ShowQuitConfirmation()
	{
		this.mothership.ShowConfirmQuitDialog(true);
	}

	private void QuitApplication()
	{
		Application.Quit();
	}

	private void LeaveMatch()
	{
		this.CommandFactory.Build<bwx>().Execute();
	}

	private void HideQuitConfirmation()
	{
		this.mothership.ShowConfirmQuitDialog(false);
	}

	public void HandleButton(ButtonType a)
	{
		// When the session check is false, QuitGame asks for confirmation. When it is true,
		// QuitGame leaves the match through a built command without asking.
		if (a == ButtonType.QuitGame)
		{
			if (!this.OnlineState.IsInBuildMode())
			{
				this.ShowQuitConfirmation();
			}
			else
			{
				this.LeaveMatch();
			}
		}
		// Confirm quits the application immediately; Cancel only closes the quit dialog.
		if (a == ButtonType.Confirm)
		{
			this.QuitApplication();
		}
		if (a == ButtonType.Cancel)
		{
			this.HideQuitConfirmation();
		}
		// Resume passes true to the session state instead of hiding the widget here.
		if (a == ButtonType.ResumeGame)
		{
			this.OnlineState.CloseCurrentScreen(true);
		}
	}

	private static void DoNothing()
	{
	}
}
