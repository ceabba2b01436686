/// <summary>
/// Get and set pair for a single locked flag.
/// </summary>
interface IFlagState2
{
    bool IsLocked();
    void SetLocked(bool p0);
}
