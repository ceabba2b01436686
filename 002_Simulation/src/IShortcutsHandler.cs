using Svelto.ES.Legacy;

internal interface IShortcutsHandler : IComponent, IEditingHandler
{
    void __ne8e6216a691979e41f5033aa();
}
