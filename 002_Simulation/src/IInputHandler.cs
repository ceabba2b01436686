/*
 * Character input component that lets callers add and remove CharacterInputArgs callbacks.
 */
using System;
using Svelto.ES.Legacy;

internal interface IInputHandler : IComponent, ICharacterInputListener, IEditingHandler
{
    void AddListener(Action<CharacterInputArgs> listener);
    void RemoveListener(Action<CharacterInputArgs> listener);
}
