/*
 * Adapts the library screen to the GUI screen interface. Whether the session is in the garage
 * decides the library layout (standard or prestige), the top bar style and the shortcut mode.
 * Showing passes the chosen layout to the injected navigator and then raises the visibility
 * listeners. Hiding and the active check also go through the navigator.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mothership.GUI.Garage.Library;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;
using Utility;

internal sealed class CubeSelectorScreen : IComponent, IGuiScreenView
{
	private Action _onVisible;

	public CubeSelectorScreen()
	{
		// The listener starts as an empty delegate, so Show can invoke it without a null check
		// even when nobody has subscribed.
		this._onVisible = delegate()
		{
		};
	}
	[Inject]
	internal GameSessionState ScreenStateProvider { private get; set; }
	[Inject]
	internal LibraryScreenController ScreenNavigator { private get; set; }

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddVisibilityListener(Action eventReceiver)
	{
		this._onVisible = (Action)Delegate.Combine(this._onVisible, eventReceiver);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveVisibilityListener(Action eventReceiver)
	{
		this._onVisible = (Action)Delegate.Remove(this._onVisible, eventReceiver);
	}
	public GuiScreens GetScreenType()
	{
		return GuiScreens.CubeSelector;
	}
	public TopBarStyle GetTopBarStyle()
	{
		return (!this.ScreenStateProvider.IsInGarage()) ? TopBarStyle.Default : TopBarStyle.Library;
	}
	public ShortCutMode GetShortCutMode()
	{
		return (!this.ScreenStateProvider.IsInGarage()) ? ShortCutMode.MenuOnly : ShortCutMode.LibraryOnly;
	}
	public bool BlocksInput()
	{
		return true;
	}
	public bool IsModal()
	{
		return false;
	}
	public void SetFocused(bool focused)
	{
	}
	public bool IsLoading()
	{
		return false;
	}
	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Menu;
	}

	public ScreenOpenResult Show()
	{
		ScreenType screenType = this.ScreenStateProvider.IsInGarage() ? ScreenType.LibraryStandard : ScreenType.LibraryPrestige;
		this.ScreenNavigator.Show(screenType);
		// Listeners run only after the navigator has shown the screen, so they see it as visible.
		this._onVisible();
		return ScreenOpenResult.Opened;
	}
	public bool Hide()
	{
		this.ScreenNavigator.Hide();
		return true;
	}
	public bool IsActive()
	{
		// The null check lets IsActive be asked before injection, and it then returns false.
		return this.ScreenNavigator != null && this.ScreenNavigator.IsShown();
	}
}
