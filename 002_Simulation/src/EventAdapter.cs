using Svelto.Observer.IntraNamespace;

internal sealed class EventAdapter : Observer<EventPayload>
{
	public EventAdapter(EventObservable observable) : base(observable)
	{
	}
}
