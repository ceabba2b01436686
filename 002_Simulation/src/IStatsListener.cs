/// <summary>
/// Receives a ScreenLayer value to apply as its style.
/// </summary>
internal interface IStatsListener
{
    void SetStyle(ScreenLayer layer);
}
