using Svelto.ECS.Legacy;

internal interface StatsState
{
    Dispatcher<StatsState, int> activationConfirmed { get; }
}
