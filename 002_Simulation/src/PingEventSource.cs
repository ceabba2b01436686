/*
 * Broadcasts ping events, made up of a target object, a ping type and a value, to listeners that
 * are added and removed under a lock on the instance.
 */
using System;
using System.Runtime.CompilerServices;
using Simulation;
using UnityEngine;

internal sealed class PingEventSource
{
    /// <summary>
    /// Starting from an empty delegate keeps _onPing non-null, so RaisePing calls it without a null
    /// check.
    /// </summary>
    Action<GameObject, PingType, int> _onPing = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddPingListener(Action<GameObject, PingType, int> listener)
    {
        _onPing += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemovePingListener(Action<GameObject, PingType, int> listener)
    {
        _onPing -= listener;
    }

    public void RaisePing(GameObject target, PingType type, int value)
    {
        _onPing(target, type, value);
    }
}
