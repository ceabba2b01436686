using Svelto.ES.Legacy;

internal interface IDisconnectable : IComponent, IEditingHandler
{
    void OnDisconnected(bool isDying);
}
