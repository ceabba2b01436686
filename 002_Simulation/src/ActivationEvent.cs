using Svelto.ECS.Legacy;

internal interface ActivationEvent
{
    Dispatcher<ActivationEvent, int> activate { get; }

}
