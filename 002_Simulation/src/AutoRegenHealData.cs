/*
 * Holds three float values for automatic healing: a start time, a heal rate and a respawn time.
 * They are exposed only through explicit IAutoRegenHealDataComponent implementations, so callers
 * must reach them through that interface.
 */
using Simulation.SinglePlayer;

internal sealed class AutoRegenHealData : IAutoRegenHealDataComponent
{
    float IAutoRegenHealDataComponent.startAutoHealTime
    {
        get { return _startAutoHealTime; }
        set { _startAutoHealTime = value; }
    }

    float IAutoRegenHealDataComponent.autoHealRate
    {
        get { return _autoHealRate; }
        set { _autoHealRate = value; }
    }

    float IAutoRegenHealDataComponent.respawnTime
    {
        get { return _respawnTime; }
        set { _respawnTime = value; }
    }

    private float _startAutoHealTime;
    private float _autoHealRate;
    private float _respawnTime;
}
