using System;

internal interface GameSessionState
{
	GuiScreens CurrentScreenID { get; }

	GuiScreens LastScreenID { get; }

	void RegisterScreens(IGuiScreenView[] screens);

	GuiScreens GetCurrentScreen();

	void ShowScreen(GuiScreens screen);

	void SwitchGuiScreen(GuiScreens screen);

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

}
