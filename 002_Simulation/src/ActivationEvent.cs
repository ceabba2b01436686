using Svelto.ECS.Legacy;

internal interface ActivationEvent
{
    Dispatcher<ActivationEvent, int> activate { get; }

    Dispatcher<ActivationEvent, int> GetActivationEvent() { return activate; }
    Dispatcher<ActivationEvent, int> GetActivationRequested() { return activate; }
    Dispatcher<ActivationEvent, int> GetOnObserver() { return activate; }
    Dispatcher<ActivationEvent, int> __ne563f96a9981f64ac34f6e42() { return activate; }
    Dispatcher<ActivationEvent, int> GetTeleportActivation() { return activate; }
}
