using System;

internal interface IMessageRegistry
{
	void RegisterListener(IMessageListener listener);

	void UnregisterListener(IMessageListener listener);

	bool IsOnline();

	bool HasActiveSession();

	void SubscribeStatusChanged(EventHandler events);

	SmartWeakEvent.FastSmartWeakEvent<EventHandler> GetStatusEvent();

	SmartWeakEvent.FastSmartWeakEvent<EventHandler> GetReceivedEvent();

}
