/*
 * Component that is also an editing handler and exposes one parameterless selection call.
 */
using Svelto.ES.Legacy;

internal interface ICharacterSelectHandler : IComponent, IEditingHandler
{
    void OpenCharacterSelect();
}
