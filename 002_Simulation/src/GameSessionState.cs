using System;

internal interface GameSessionState
{
	GuiScreens CurrentScreenID { get; }

	GuiScreens LastScreenID { get; }

	void RegisterScreens(IGuiScreenView[] screens);

	GuiScreens GetCurrentScreen();

	void ShowScreen(GuiScreens screen);

	void ToggleScreen(GuiScreens screen);

	void CloseCurrentScreen(bool showPrevious);

	void HandleEscape();

	ShortCutMode GetShortCutMode();

	void SetShortCutMode(ShortCutMode shortCutMode);

	void AddScreenChangedListener(Action listener);

	void RemoveScreenChangedListener(Action listener);

	bool IsInGarage();

	bool IsInBuildMode();

	bool IsFullScreenOpen();

	bool IsOverlayOpen();

	GuiScreens __ncf5a584ca3a0ea8421b5d053();

	ShortCutMode __n558a5cae453ed1e46cc4ffcd();

	void __n9d48da143cef9eb45aefef72(ShortCutMode shortCutMode);

	void __n804377c8a206b5ebe2ba9f5b(GuiScreens screen);

	void __na83f7dfff24a0c77f758aae4(GuiScreens screen)
	{
		ShowScreen(screen);
	}

	void __n508bc669283463bb6c0c29f2(GuiScreens screen)
	{
		ToggleScreen(screen);
	}

	void EscapeOutOfGui(bool showPrevious)
	{
		CloseCurrentScreen(showPrevious);
	}

	void HideScreenBlocker(bool showPrevious)
	{
		CloseCurrentScreen(showPrevious);
	}

	void EnableMothershipSimulators(bool showPrevious)
	{
		CloseCurrentScreen(showPrevious);
	}

	void __n3f3bc1906474ab339b640ad8(bool showPrevious)
	{
		CloseCurrentScreen(showPrevious);
	}

	void __nbf1cb894d03614c85c7c00e8()
	{
		HandleEscape();
	}

	void AddScreenStateChangeListener(Action listener)
	{
		AddScreenChangedListener(listener);
	}

}
