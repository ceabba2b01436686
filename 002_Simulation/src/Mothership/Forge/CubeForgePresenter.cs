namespace Mothership.Forge
{
	internal sealed class CubeForgePresenter : IGuiScreenView
	{
		private CubeForge[] _screens = new CubeForge[( int )ScreenType.Count];
		private CubeForge _currentScreen;

		[Svelto.IoC.Inject]
		internal GameSessionState ScreenStateProvider { private get; set; }

		internal void AddSelectableScreen( ScreenType screenType, CubeForge screen )
		{
			_screens[( int )screenType] = screen;
		}

		GuiScreens IGuiScreenView.GetScreenType() { return GuiScreens.ForgeScreen; }
		TopBarStyle IGuiScreenView.GetTopBarStyle() { return TopBarStyle.FullScreenInterface; }
		ShortCutMode IGuiScreenView.GetShortCutMode() { return ShortCutMode.OnlyGUINoSwitching; }
		ScreenLayer IGuiScreenView.GetLayer() { return ScreenLayer.Default; }

		ScreenOpenResult IGuiScreenView.Show()
		{
			_currentScreen = _screens[( int )( ScreenStateProvider.IsInGarage() ? ScreenType.LibraryStandard : ScreenType.LibraryPrestige )];
			_currentScreen.Show();
			return ScreenOpenResult.Opened;
		}

		bool IGuiScreenView.Hide()
		{
			_currentScreen.Hide();
			_currentScreen = null;
			return true;
		}

		bool IGuiScreenView.IsActive()
		{
			return _currentScreen != null && _currentScreen.IsActive();
		}
	}
}
