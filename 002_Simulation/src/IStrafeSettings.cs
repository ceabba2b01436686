/// <summary>
/// Read-only acceleration and top speed for strafing.
/// </summary>
internal interface IStrafeSettings
{
    float strafeAcceleration { get; }

    float strafeMaxSpeed { get; }

}
