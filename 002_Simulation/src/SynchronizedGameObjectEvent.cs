/*
 * Multicast GameObject callback with locked subscribe and unsubscribe; the delegate starts as a
 * no-op, so Raise needs no null check.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class SynchronizedGameObjectEvent
{
    #region Private Members

    private Action<GameObject> _runStateBot = (GameObject gameObject) => { };

    #endregion Private Members

    #region Public Members

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Subscribe(Action<GameObject> callBack)
    {
        _runStateBot += callBack;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Unsubscribe(Action<GameObject> callBack)
    {
        _runStateBot -= callBack;
    }

    public void Raise(GameObject gameObject)
    {
        // Raise takes no lock and invokes whichever delegate value is current at that moment.
        _runStateBot(gameObject);
    }

    #endregion Public Members
}
