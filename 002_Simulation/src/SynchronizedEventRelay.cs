/*
 * Relays keyboard events, given as three ints, to subscribers. Subscribe and Unsubscribe are
 * synchronized on the instance. Notify is not synchronized and calls the delegate as it stands at
 * that moment.
 */
using System;
using System.Runtime.CompilerServices;

sealed class SynchronizedEventRelay
{
    /// <summary>
    /// Starts with an empty handler, so the delegate is never null and Notify needs no null check,
    /// even after every subscriber has unsubscribed.
    /// </summary>
    private Action<int, int, int> _onKeyboardEvent = (first, second, third) => {};

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Subscribe(Action<int, int, int> action)
    {
        _onKeyboardEvent += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Unsubscribe(Action<int, int, int> action)
    {
        _onKeyboardEvent -= action;
    }

    internal void Notify(int keyCode, int actionType, int triggerType)
    {
        _onKeyboardEvent(keyCode, actionType, triggerType);
    }
}
