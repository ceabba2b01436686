using Svelto.ES.Legacy;

internal interface IDisconnectable : IComponent, IEditingHandler
{
    void OnDisconnected(bool isDying);

    void __nd39896be2e78638f271d7f0e(bool isDying) { OnDisconnected(isDying); }
}
