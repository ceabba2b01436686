using Svelto.ES.Legacy;

internal interface ITestModeHandler : IComponent, IEditingHandler
{
    void OpenTestMode();
}
