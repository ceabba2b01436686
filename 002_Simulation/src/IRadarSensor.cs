/// <summary>
/// Write-only flags for off-screen and in-range state.
/// </summary>
internal interface IRadarSensor {
    bool isOffScreen { set; }
    bool isInRange { set; }
}
