/*
 * Routes tickables to a single TickBehaviour in the scene, reusing one found by FindObjectOfType
 * or else creating one on a new GameObject.
 */
using System.Collections.Generic;
using Svelto.Ticker;
using UnityEngine;

internal sealed class TickerProxy : ITicker
{
	public TickerProxy()
	{
		_behaviour = Object.FindObjectOfType<TickBehaviour>();
		if (_behaviour == null)
		{
			var go = new GameObject("Ticker Behaviour");
			_behaviour = go.AddComponent<TickBehaviour>();
		}
	}

	/// <summary>
	/// Each tick interface is checked separately, so an object that implements several is
	/// registered in each matching list, and one that implements none is ignored.
	/// </summary>
	public void Add(ITickableBase tickable)
	{
		if (tickable is ITickable)
			_behaviour.Add(tickable as ITickable);

		if (tickable is IPhysicallyTickable)
			_behaviour.AddPhysic(tickable as IPhysicallyTickable);

		if (tickable is ILateTickable)
			_behaviour.AddLate(tickable as ILateTickable);

		if (tickable is IEndOfFrameTickable)
			_behaviour.AddEndOfFrame(tickable as IEndOfFrameTickable);

		if (tickable is IIntervaledTickable)
			_behaviour.AddIntervaled(tickable as IIntervaledTickable);
	}

	/// <summary>
	/// Mirrors Add interface by interface, so the lists an object is removed from match those it
	/// was added to.
	/// </summary>
	public void Remove(ITickableBase tickable)
	{
		if (tickable is ITickable)
			_behaviour.Remove(tickable as ITickable);

		if (tickable is IPhysicallyTickable)
			_behaviour.RemovePhysic(tickable as IPhysicallyTickable);

		if (tickable is ILateTickable)
			_behaviour.RemoveLate(tickable as ILateTickable);

		if (tickable is IEndOfFrameTickable)
			_behaviour.RemoveEndOfFrame(tickable as IEndOfFrameTickable);

		if (tickable is IIntervaledTickable)
			_behaviour.RemoveIntervaled(tickable as IIntervaledTickable);
	}

	readonly TickBehaviour _behaviour;
}
