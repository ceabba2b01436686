internal sealed class ServiceStatusEvent
{
    private readonly bool _isBetaBuild;

    private readonly bool _isOfflineMode;

    private readonly bool _isTrainingMode;

    public ServiceStatusEvent(bool isBetaBuild, bool isOfflineMode, bool isTrainingMode)
    {
        _isBetaBuild = isBetaBuild;
        _isOfflineMode = isOfflineMode;
        _isTrainingMode = isTrainingMode;
    }

    public bool aajk
    {
        get { return _isTrainingMode; }
    }
}
