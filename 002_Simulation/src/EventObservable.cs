/// <summary>
/// Observable that publishes EventPayload values and adds no members of its own.
/// </summary>
internal sealed class EventObservable : Svelto.Observer.Observable<EventPayload>
{
}
