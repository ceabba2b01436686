/// <summary>
/// Holds one mutable enabled flag, true until a caller clears it.
/// </summary>
internal sealed class VisibilityState
{
	public bool IsEnabled = true;
}
