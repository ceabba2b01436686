internal interface IGuiScreenView
{
	GuiScreens GetScreenType();

	TopBarStyle GetTopBarStyle();

	ShortCutMode GetShortCutMode();

	ScreenLayer GetLayer();

	ScreenOpenResult Show();

	bool Hide();

	bool IsActive();

	bool IsFullScreen() { return false; }

	bool HasBackground() { return false; }

	bool IsPersistent() { return false; }

	bool HandleBackButton() { return false; }
}
