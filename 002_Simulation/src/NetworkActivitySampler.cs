/*
 * Tracks the active world mode and reports it to telemetry when the mode switches, then about
 * every 60 seconds while building, in multiplayer or in singleplayer. It also adds up static play
 * time per mode for other code to read. Mode changes arrive through a listener registered after
 * injection, so SwitchNotifier must be injected first.
 */
using Svelto.IoC;
using Svelto.Ticker;

sealed class NetworkActivitySampler : IInjectionListener, ITickable
{
    const float scReportTime = 60f;

    private GameMode _currentGameMode;
    private GameModeType? _currentGameModeType;
    private string _gameMode;
    private string _gameModeType;
    private float _elapsedTime;
    private WorldSwitchService _gameServices;
    private static float _singleplayerTime;
    private static float _multiplayerTime;

    void IInjectionListener.OnDependenciesInjected()
    {
        _gameServices.AddWorldSwitchingListener(HandleSimulationSwitchChanged);
    }

    [Inject]
    public WorldSwitchService SwitchNotifier { private get => _gameServices; set => _gameServices = value; }

    public static float GetSingleplayerTime()
    {
        return _singleplayerTime;
    }

    static void SetSingleplayerTime(float value)
    {
        _singleplayerTime = value;
    }

    public static float GetMultiplayerTime()
    {
        return _multiplayerTime;
    }

    static void SetMultiplayerTime(float value)
    {
        _multiplayerTime = value;
    }

    public void Tick(float deltaSec)
    {
        _elapsedTime += deltaSec;

        // Subtracting the period instead of zeroing it keeps the overshoot: 59.9 plus a 0.2 tick
        // gives 60.1, reports, and leaves 0.1.
        if (_elapsedTime > scReportTime)
        {
            _elapsedTime -= scReportTime;

            //punch in if we should report
            if (_currentGameMode == GameMode.Building || _currentGameMode == GameMode.Multiplayer || _currentGameMode == GameMode.Singleplayer)
            {
                Telemetry.LogOptionalPairs(_gameMode, _gameModeType);
            }
        }

        // Building time goes into the singleplayer total; singleplayer mode adds to neither total.
        if (_currentGameMode == GameMode.Building)
            SetSingleplayerTime(GetSingleplayerTime() + deltaSec);
        else if (_currentGameMode == GameMode.Multiplayer)
            SetMultiplayerTime(GetMultiplayerTime() + deltaSec);
    }

    /// <summary>
    /// A mode not matched below keeps the previous mode but is still logged and still resets a
    /// total.
    /// </summary>
    void HandleSimulationSwitchChanged(WorldSwitchMode simulationType)
    {
        if (simulationType == WorldSwitchMode.BuildMode)
        {
            _currentGameMode = GameMode.Building;
            _currentGameModeType = null;
        }
        else if (simulationType == WorldSwitchMode.SimulationMP)
        {
            _currentGameMode = GameMode.Multiplayer;
            _currentGameModeType = (GameModeType?)PlatformInfo.GetGameMode();
        }
        else if (simulationType == WorldSwitchMode.SimulationSP)
        {
            _currentGameMode = GameMode.Singleplayer;
            _currentGameModeType = (GameModeType?)null;
        }

        _gameMode = _currentGameMode.ToString();
        // Building and singleplayer have no mode type, so an empty string is logged for it.
        _gameModeType = _currentGameModeType.HasValue ? _currentGameModeType.Value.ToString() : string.Empty;
        Telemetry.LogOptionalPair(_gameMode, _gameModeType);

        //clear time
        if (_currentGameMode == GameMode.Building)
            SetSingleplayerTime(0.0f);
        else
            SetMultiplayerTime(0.0f);
    }
}
