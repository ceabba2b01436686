/*
 * Multicast event relay: Dispatch calls every added handler with the payload, and the empty
 * default delegate lets Dispatch run when no handlers are added.
 */
using System;

internal sealed class MessageEventDispatcher
{
	private event Action<EventPayload> handlers = delegate { };

	public void Dispatch(EventPayload payload)
	{
		handlers(payload);
	}

	public void AddHandler(Action<EventPayload> act)
	{
		handlers += act;
	}

	public void RemoveHandler(Action<EventPayload> act)
	{
		handlers -= act;
	}

	internal struct EventPayload
	{
		public string Label;

		public int Index;

		public int Count;
	}
}
