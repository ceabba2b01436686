/*
 * Character input component that lets callers add and remove CharacterInputArgs callbacks.
 */
using System;
using Svelto.ES.Legacy;

internal interface IInputHandler : IComponent, ICharacterInputListener, IEditingHandler
{
    void AddCharacterInputCallback(Action<CharacterInputArgs> listener);
    void RemoveCharacterInputCallback(Action<CharacterInputArgs> listener);
}
