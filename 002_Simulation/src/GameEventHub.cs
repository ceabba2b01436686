/*
 * Works as an in-process event hub with six channels: start, move, index change, target move,
 * reset and pair change. Each channel is a delegate field that starts as a no-op. Because of that,
 * the Raise methods can invoke it even when nobody has subscribed. Add and Remove methods are
 * marked Synchronized, so for this instance they lock on the object. Raise methods take no lock;
 * they invoke whatever delegate the field holds when it is read.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class GameEventHub
{
	public GameEventHub()
	{
		// Empty lambdas stand in for "no listeners", so every Raise call is safe before any
		// subscription.
		this._onStarted = () => { };
		this._onMoved = position => { };
		this._onIndexChanged = index => { };
		this._onTargetMoved = position => { };
		this._onReset = () => { };
		this._onPairChanged = (first, second) => { };
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddStartedListener(Action listener)
	{
		// Combining delegates creates a new delegate, so a listener added while a raise is running
		// is not called in that raise.
		_onStarted += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveStartedListener(Action listener)
	{
		// Removing a listener that was never added leaves the delegate unchanged.
		_onStarted -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddMovedListener(Action<Vector3> listener)
	{
		_onMoved += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveMovedListener(Action<Vector3> listener)
	{
		_onMoved -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddIndexListener(Action<int> listener)
	{
		_onIndexChanged += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveIndexListener(Action<int> listener)
	{
		_onIndexChanged -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddTargetMovedListener(Action<Vector3> listener)
	{
		_onTargetMoved += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveTargetMovedListener(Action<Vector3> listener)
	{
		_onTargetMoved -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddResetListener(Action listener)
	{
		_onReset += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveResetListener(Action listener)
	{
		_onReset -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddPairListener(Action<int, int> listener)
	{
		_onPairChanged += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemovePairListener(Action<int, int> listener)
	{
		_onPairChanged -= listener;
	}

	public void RaiseStarted()
	{
		_onStarted();
	}

	public void RaiseMoved(Vector3 position)
	{
		_onMoved(position);
	}

	public void RaiseIndexChanged(int index)
	{
		_onIndexChanged(index);
	}

	public void RaiseTargetMoved(Vector3 position)
	{
		_onTargetMoved(position);
	}

	public void RaiseReset()
	{
		_onReset();
	}

	public void RaisePairChanged(int first, int second)
	{
		// Raising a pair change first fires every reset listener and then the pair listeners, in
		// that order.
		_onReset();
		_onPairChanged(first, second);
	}

	private Action _onStarted;
	private Action<Vector3> _onMoved;
	private Action<int> _onIndexChanged;
	private Action<Vector3> _onTargetMoved;
	private Action _onReset;
	private Action<int, int> _onPairChanged;
}
