/// <summary>
/// A plain mutable holder of public flags and two strings, with no logic.
/// </summary>
internal sealed class PlayerInputState
{
    public bool IsEnabled;

    public bool IsVisible;

    public bool IsLocked;

    public bool IsActive;

    public string Label;

    public string Tooltip;

    public bool IsSelected;
}
