/*
 * Keeps route handlers indexed first by an integer owner id and then by the block position each
 * handler reports. It forwards cube-spread events from the injected CubeSpreader to the handler at
 * the spread block's position. The listener is added once dependencies are injected, and is
 * removed, with the table cleared, on framework destruction. Register, Unregister and Refresh all
 * use the table created at injection, so they must not run before it.
 */
using System.Collections.Generic;

using Svelto.Context;

using UnityEngine;

internal sealed class EventRouteRegistry : IWaitForFrameworkDestruction, IInjectionListener
{
	void IInjectionListener.OnDependenciesInjected()
	{
		this.handlersByOwner = new Dictionary<int, Dictionary<Byte3, IRouteHandler>>();
		this.RouterSource.AddSpreadListener(new System.Action<int, Block, CubeSpreader.SpreadContext>(this.onCubeSpread));
	}

	[Svelto.IoC.Inject]
	internal CubeSpreader RouterSource { private get; set; }

	public void OnFrameworkDestroyed()
	{
		this.RouterSource.RemoveSpreadListener(new System.Action<int, Block, CubeSpreader.SpreadContext>(this.onCubeSpread));
		this.handlersByOwner.Clear();
	}

	public void Register(int a, IRouteHandler b)
	{
		Dictionary<Byte3, IRouteHandler> ownerHandlers = null;
		if (!this.handlersByOwner.TryGetValue(a, out ownerHandlers))
		{
			ownerHandlers = new Dictionary<Byte3, IRouteHandler>();
			this.handlersByOwner.Add(a, ownerHandlers);
		}
		// Dictionary.Add throws if this owner already has a handler at the same position, so one
		// position holds at most one handler.
		ownerHandlers.Add(b.zja().position, b);
	}

	public void Unregister(int a, IRouteHandler b)
	{
		Dictionary<Byte3, IRouteHandler> dictionary;
		if (this.handlersByOwner.TryGetValue(a, out dictionary))
		{
			// An owner's inner dictionary stays in the table even after its last handler is
			// removed.
			dictionary.Remove(b.zja().position);
		}
	}

	internal void Refresh(int a)
	{
		Dictionary<Byte3, IRouteHandler> dictionary;
		if (!this.handlersByOwner.TryGetValue(a, out dictionary))
		{
			return;
		}
		Dictionary<Byte3, IRouteHandler>.Enumerator enumerator = dictionary.GetEnumerator();
		while (enumerator.MoveNext())
		{
			IRouteHandler handler = enumerator.Current.Value;
			// Calls zjh on every handler of the owner; an unknown owner is ignored.
			handler.zjh();
		}
	}

	private void onCubeSpread(int a, Block b, CubeSpreader.SpreadContext c)
	{
		Dictionary<Byte3, IRouteHandler> dictionary;
		IRouteHandler handler;
		// A spread for an owner or a position with no registered handler is dropped silently.
		if (!this.handlersByOwner.TryGetValue(a, out dictionary))
		{
			return;
		}
		if (!dictionary.TryGetValue(b.position, out handler))
		{
			return;
		}
		handler.zjm(b, c);
	}

	private Dictionary<int, Dictionary<Byte3, IRouteHandler>> handlersByOwner;
}
