internal sealed class PaintHistoryService : IGuiScreenView
{
    bool _active;

    public void RegisterColorChange()
    {
        if (_active)
            Hide();
    }

    GuiScreens IGuiScreenView.GetScreenType()
    {
        return GuiScreens.PaintColorSelector;
    }

    TopBarStyle IGuiScreenView.GetTopBarStyle()
    {
        return TopBarStyle.SameAsPrevious;
    }

    ShortCutMode IGuiScreenView.GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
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
