/// <summary>
/// Stat accumulate command configured to track the DestroyedCubes in-game stat.
/// </summary>
internal sealed class DestroyedCubesStat : StatAccumulateCommand
{
    protected override void Configure()
    {
        SetStatId(InGameStatId.DestroyedCubes);
    }
}
