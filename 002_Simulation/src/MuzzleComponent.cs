internal interface MuzzleComponent
{
    float stoppingDampingScale { get; }
    float slowingDampingScale { get; }
}
