using Svelto.ES.Legacy;

internal interface IRankedMatchHandler : IComponent, IEditingHandler
{
    void StartRankedMatch();
}
