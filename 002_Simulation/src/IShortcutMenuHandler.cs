using Svelto.ES.Legacy;

internal interface IShortcutMenuHandler : IComponent, IEditingHandler
{
    void EnterBuildMode();
}
