/// <summary>
/// Something that supplies a UIRect for other UI elements to anchor under.
/// </summary>
public interface IAnchorUISource
{
	UIRect GetAnchorSource();
}
