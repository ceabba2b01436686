using Svelto.ES.Legacy;

internal interface IPitGameHandler : IComponent, IEditingHandler
{
    void StartPitGame();
}
