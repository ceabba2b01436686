/*
 * Component that is also an editing handler and exposes one parameterless selection call.
 */
using Svelto.ES.Legacy;

internal interface ICharacterSelectHandler : IComponent, IEditingHandler
{
    void __n5a63fb09e3e5fd190eb8adee();
}
