/// <summary>
/// Stat-accumulating command whose only customisation is that Configure sets its stat id to
/// InGameStatId.DestroyedCubesInProtection.
/// </summary>
internal sealed class DestroyedCubesStatRecorder : StatAccumulateCommand
{
    #region API

    public DestroyedCubesStatRecorder() : base()
    {

    }

    #endregion

    #region Inherited methods to override

    protected override void Configure()
    {
        SetStatId(InGameStatId.DestroyedCubesInProtection);
    }

    #endregion
}
