/*
 * Multicast GameObject event: handlers are added and removed under the instance lock, and Raise
 * calls them all without locking.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

sealed class GameObjectEventSource
{
    /// <summary>
    /// Starts as a no-op so that Raise never invokes null, even with no subscribers.
    /// </summary>
    Action<GameObject> _handlers = gameObject => { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddHandler(Action<GameObject> handler)
    {
        _handlers += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveHandler(Action<GameObject> handler)
    {
        _handlers -= handler;
    }

    public void Raise(GameObject gameObject)
    {
        _handlers(gameObject);
    }
}
