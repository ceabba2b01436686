/// <summary>
/// Two-step lifecycle of Open and Close, with no arguments or results.
/// </summary>
internal interface ILifecycleControl
{
    void Open();

    void Close();
}
