/// <summary>
/// Returns a PanelView from the implementing object.
/// </summary>
internal interface IPanelProvider
{
    PanelView GetPanel();
}
