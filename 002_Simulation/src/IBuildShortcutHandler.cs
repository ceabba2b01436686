using Svelto.ES.Legacy;

internal interface IBuildShortcutHandler : IComponent, IEditingHandler
{
    void OnBuildShortcutRequested();
}
