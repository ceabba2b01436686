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

    void __n291e626ea6c14790f1008d56(System.Action<CharacterInputArgs> p0) { AddInputListener(p0); }
    void __ne7367b7917583244144caeb1(System.Action<CharacterInputArgs> p0) { RemoveInputListener(p0); }
}
