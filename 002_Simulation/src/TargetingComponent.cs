/// <summary>
/// Read-only cone angle and a count of additional hits for targeting.
/// </summary>
interface TargetingComponent
{
    float coneAngle { get; }
    int additionalHits { get; }
}
