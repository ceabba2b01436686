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

	void AddListener(IMessageListener listener)
	{
		RegisterListener(listener);
	}

	void RemoveListener(IMessageListener listener)
	{
		UnregisterListener(listener);
	}

	bool IsConnected()
	{
		return IsOnline();
	}

	bool IsLoggedIn()
	{
		return HasActiveSession();
	}

	void Connect(EventHandler onConnectionLost)
	{
		SubscribeStatusChanged(onConnectionLost);
	}

	SmartWeakEvent.FastSmartWeakEvent<EventHandler> __n5d476f5ab06a5ce18f2c04c5()
	{
		return GetReceivedEvent();
	}
}
