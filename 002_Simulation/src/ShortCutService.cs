using System;

internal interface ShortCutService
{
	GuiScreens GetCurrentScreen();

	IGuiScreenView GetScreen(GuiScreens screen);

	void OpenScreen(GuiScreens screen);

	void ShowImmediately(GuiScreens screen);

	void SetLocked(bool locked);

	void AddScreenChangedListener(Action listener);

	void RemoveScreenChangedListener(Action listener);

	void PushShortCutMode(ShortCutMode shortCutMode);

	void PopShortCutMode();

	void CancelRotationTouch();

	bool InCursorMode();

	bool IsEnabled();

	void AddLegalEntityRequirementCheck(Action onChecked);

	void RegisterScreen(GuiScreens screen);

	void UnregisterScreen(GuiScreens screen);

	ShortCutMode GetShortCutMode();

	void SetShortCutMode(ShortCutMode shortCutMode);
}
