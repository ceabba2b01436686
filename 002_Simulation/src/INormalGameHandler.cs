using Svelto.ES.Legacy;

internal interface INormalGameHandler : IComponent, IEditingHandler
{
    void StartNormalGame();
}
