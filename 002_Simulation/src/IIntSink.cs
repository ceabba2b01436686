/// <summary>
/// Takes integer amounts to increase or decrease.
/// </summary>
internal interface IIntSink
{
    void Increase(int amount);
    void Decrease(int amount);
}
