/// <summary>
/// Whether a game mode is available. Three locked reasons come first and Enabled is last, at 3.
/// </summary>
public enum GameModeAvailabilityState
{
    PlatoonLocked,
    CPUTooLowLocked,
    PlayerLevelTooLow,
    Enabled
}
