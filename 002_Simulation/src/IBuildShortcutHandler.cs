using Svelto.ES.Legacy;

internal interface IBuildShortcutHandler : IComponent, IEditingHandler
{
    void __ne371e4fb54213ba8a2353866();
}
