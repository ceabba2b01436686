/// <summary>
/// A single parameterless Refresh method, returning nothing, for implementers.
/// </summary>
interface IRefreshable
{
    void Refresh();
}
