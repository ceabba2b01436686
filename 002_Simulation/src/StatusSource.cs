/*
 * Extends IComponent, ICharacterInputListener and IEditingHandler, adding subscribe and
 * unsubscribe calls for damage callbacks that take CharacterInputArgs.
 */
using Svelto.ECS;
using Svelto.ES.Legacy;
using Svelto.ECS.Legacy;


interface StatusSource : IComponent, ICharacterInputListener, IEditingHandler {
    void AddInputListener(System.Action<CharacterInputArgs> p0);
    void RemoveInputListener(System.Action<CharacterInputArgs> p0);
}
