/// <summary>
/// Returns a display name string for the implementing object.
/// </summary>
internal interface INamedEntity
{
    string GetDisplayName();
}
