/*
 * Editing component exposing SetMode plus add and remove for MMode listeners.
 */
using System;
using Svelto.ES.Legacy;

internal interface IModeListener : IComponent, IEditingHandler
{
    void AddModeListener(Action<MMode> listener);
    void RemoveModeListener(Action<MMode> listener);
    void SetMode(MMode mode);
}
