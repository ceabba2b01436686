/// <summary>
/// Reads time scale, grounded and paused state; only pause can be set.
/// </summary>
internal interface IPlayerFlags
{
    float GetTimeScale();
    bool IsGrounded();
    bool IsPaused();

    void SetPaused(bool paused);
}
