using Svelto.ES.Legacy;

internal interface IShortcutsHandler : IComponent, IEditingHandler
{
    void JoinBrawl();
}
