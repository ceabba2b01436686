using Svelto.ES.Legacy;

internal interface IShortcutMenuHandler : IComponent, IEditingHandler
{
    void __n4b5f1708e9eb9a3a90ad3a8c();
}
