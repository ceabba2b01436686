internal sealed class ClanCreateScreen : IGuiScreenView
{
    bool _active;

    GuiScreens IGuiScreenView.GetScreenType()
    {
        return GuiScreens.Clan;
    }

    TopBarStyle IGuiScreenView.GetTopBarStyle()
    {
        return TopBarStyle.Default;
    }

    ShortCutMode IGuiScreenView.GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    bool IGuiScreenView.IsFullScreen()
    {
        return true;
    }

    bool IGuiScreenView.HasBackground()
    {
        return true;
    }

    ScreenOpenResult IGuiScreenView.Show()
    {
        _active = true;
        return ScreenOpenResult.Normal;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Default;
    }

    public bool Hide()
    {
        _active = false;
        return true;
    }

    public bool IsActive()
    {
        return _active;
    }
}
