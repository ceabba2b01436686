/*
 * Fans a battle mode change out to registered listeners. The delegate starts as an empty handler,
 * so NotifyModeChanged needs no null check even after every listener is removed.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;

internal sealed class BattleModeListener : IComponent, IBattleModeSource, IEditingHandler
{
    Action<BSMode> _modeChanged = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddModeListener(Action<BSMode> listener)
    {
        _modeChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveModeListener(Action<BSMode> listener)
    {
        _modeChanged -= listener;
    }

    public void NotifyModeChanged(BSMode mode)
    {
        _modeChanged(mode);
    }
}
