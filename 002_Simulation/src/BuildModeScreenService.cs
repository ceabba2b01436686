internal sealed class BuildModeScreenService
{
    bool _isPremium;
    bool _isActive;

    public void SetPremiumStatus(bool isPremium)
    {
        _isPremium = isPremium;
    }

    public bool IsPremium()
    {
        return _isPremium;
    }

    public ScreenOpenResult OpenScreen()
    {
        _isActive = true;
        return ScreenOpenResult.Normal;
    }

    public bool IsActive()
    {
        return _isActive;
    }

    public bool CloseScreen()
    {
        _isActive = false;
        return true;
    }
}
