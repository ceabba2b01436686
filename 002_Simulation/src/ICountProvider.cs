/// <summary>
/// Returns an integer count from the implementing object.
/// </summary>
internal interface ICountProvider
{
    int GetCount();
}
