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

	void OpenScreen(GuiScreens screen);

}
