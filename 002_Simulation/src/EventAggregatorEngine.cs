using Svelto.Context;
using Svelto.ECS;

internal sealed class EventAggregatorEngine : IEngine, IWaitForFrameworkDestruction
{
	readonly ValueEventAdapter _valueEvents;
	readonly EventAdapter _events;
	readonly IntEventAdapter _intEvents;

	float _lastValue;
	EventPayload _lastEvent;
	int _lastInt;
	int _eventCount;

	public EventAggregatorEngine(ValueEventAdapter valueEvents, EventAdapter events, IntEventAdapter intEvents)
	{
		_valueEvents = valueEvents;
		_events = events;
		_intEvents = intEvents;

		_valueEvents.AddAction(OnValue);
		_events.AddAction(OnEvent);
		_intEvents.AddAction(OnInt);
	}

	public void OnFrameworkDestroyed()
	{
		_valueEvents.RemoveAction(OnValue);
		_events.RemoveAction(OnEvent);
		_intEvents.RemoveAction(OnInt);
	}

	void OnValue(ref float value)
	{
		_lastValue = value;
		_eventCount++;
	}

	void OnEvent(ref EventPayload payload)
	{
		_lastEvent = payload;
		_eventCount++;
	}

	void OnInt(ref int value)
	{
		_lastInt = value;
		_eventCount++;
	}
}
