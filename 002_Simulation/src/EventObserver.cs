/*
 * Observer of CubeTypeMessage values from the given CubeTypeMessageObservable.
 */
using Svelto.Observer.IntraNamespace;

sealed class EventObserver : Observer<CubeTypeMessage>
{
    public EventObserver(CubeTypeMessageObservable a) : base(a) { }
}
