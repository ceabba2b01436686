/// <summary>
/// Read-write float limit on turn rate while stopped.
/// </summary>
internal interface ITurnRateLimited
{
    float maxTurnRateStopped { get; set; }
}
