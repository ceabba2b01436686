/// <summary>
/// Returns a string identifier for the implementing object.
/// </summary>
internal interface IIdentifiable
{
    string GetIdentifier();
}
