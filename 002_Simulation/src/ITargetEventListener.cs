/*
 * Adds and removes callbacks that take an Int32 and a Boolean.
 */
using System;

internal interface ITargetEventListener
{
    void AddStateListener(Action<Int32, Boolean> listener);

    void RemoveStateListener(Action<Int32, Boolean> listener);
}
