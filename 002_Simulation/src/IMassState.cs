/// <summary>
/// Read-write base mass, modified mass and a mass speed modifier.
/// </summary>
interface IMassState
{
    float mass { get; set; }
    float modifiedMass { get; set; }
    float massSpeedModifier { get; set; }
}
