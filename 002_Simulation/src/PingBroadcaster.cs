/*
 * Passes pings to a chain of handlers. The constructor seeds the chain with a shared no-op
 * handler, so BroadcastPing works before any handler is added. AddPingHandler and
 * RemovePingHandler rebuild the chain while holding the instance lock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class PingBroadcaster
{
	static void IgnorePing(UnityEngine.Vector3 position, Simulation.PingType pingType, int senderId)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddPingHandler(System.Action<UnityEngine.Vector3, Simulation.PingType, int> handler)
	{
		// Combine returns a new chain, so a broadcast already in progress keeps running the old
		// one.
		pingHandlers = (System.Action<UnityEngine.Vector3, Simulation.PingType, int>)System.Delegate.Combine(pingHandlers, handler);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemovePingHandler(System.Action<UnityEngine.Vector3, Simulation.PingType, int> handler)
	{
		// Removes the last occurrence of an equal delegate. A handler that is not in the chain
		// leaves it unchanged.
		pingHandlers = (System.Action<UnityEngine.Vector3, Simulation.PingType, int>)System.Delegate.Remove(pingHandlers, handler);
	}

	public void BroadcastPing(UnityEngine.Vector3 position, Simulation.PingType pingType, int senderId)
	{
		// Handlers run in the order they were added, after the no-op seed. An exception in one
		// handler stops the rest.
		pingHandlers.Invoke(position, pingType, senderId);
	}

	public PingBroadcaster()
	{
		// Created on first construction, then shared by every later instance.
		if ((object)defaultHandler == null)
		{
			defaultHandler = new System.Action<UnityEngine.Vector3, Simulation.PingType, int>(IgnorePing);
		}

		pingHandlers = defaultHandler;
	}

	private System.Action<UnityEngine.Vector3, Simulation.PingType, int> pingHandlers;

	private static System.Action<UnityEngine.Vector3, Simulation.PingType, int> defaultHandler;
}
