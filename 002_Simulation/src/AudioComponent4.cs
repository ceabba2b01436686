/// <summary>
/// Read-write float holding a maximum range value.
/// </summary>
internal interface AudioComponent4
{
    float maxRange { get; set; }
}
