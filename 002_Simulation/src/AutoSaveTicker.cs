using Svelto.IoC;
using Svelto.Ticker;

internal sealed class AutoSaveTicker : ITickable
{
    const float scSaveInterval = 60f;

    float _elapsedTime;

    [Inject]
    internal MothershipSessionController SessionController { private get; set; }

    public void Tick(float deltaSec)
    {
        _elapsedTime += deltaSec;

        if (_elapsedTime > scSaveInterval)
        {
            _elapsedTime -= scSaveInterval;
            SessionController.SaveThen(null);
        }
    }
}
