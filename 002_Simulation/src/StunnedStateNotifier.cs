/*
 * Relays machine-stunned notices from an ActionRegistry to bool listeners: the constructor
 * registers the handler, and OnFrameworkDestroyed unregisters it.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Observer;
using Object = UnityEngine.Object;

internal sealed class StunnedStateNotifier : IComponent, IWaitForFrameworkDestruction, IEditingHandler
{
	private ActionRegistry actionRegistry;

	/// <summary>
	/// Starts as an empty lambda so OnMachineStunned can invoke it when no listeners are added.
	/// </summary>
	private Action<bool> listeners = b => { };

	public StunnedStateNotifier(ActionRegistry component)
	{
		actionRegistry = component;
		actionRegistry.AddAction(new ObserverAction<MachineStunnedData>(OnMachineStunned));
	}

	/// <summary>
	/// Synchronized locks on this instance, so concurrent adds and removes do not lose updates.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddListener(Action<bool> act)
	{
		listeners += act;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveListener(Action<bool> act)
	{
		listeners -= act;
	}

	public void OnFrameworkDestroyed()
	{
		actionRegistry.RemoveAction(new ObserverAction<MachineStunnedData>(OnMachineStunned));
	}

	private void OnMachineStunned(ref MachineStunnedData data)
	{
		listeners(data.isStunned);
	}
}
