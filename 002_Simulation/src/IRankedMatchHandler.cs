using Svelto.ES.Legacy;

internal interface IRankedMatchHandler : IComponent, IEditingHandler
{
    void __ne9a7fedda19320f1f37e46fc();
}
