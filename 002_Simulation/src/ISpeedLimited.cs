/// <summary>
/// Read-write float holding a maximum speed value.
/// </summary>
internal interface ISpeedLimited
{
    float maxSpeed { get; set; }
}
