using Svelto.ECS.Legacy;

internal interface CooldownEvents
{
    Dispatcher<CooldownEvents, int> startCooldown { get; }
    Dispatcher<CooldownEvents, ItemCategory> cooldownStillActive { get; }
    Dispatcher<CooldownEvents, ItemCategory> notEnoughPower { get; }
    Dispatcher<CooldownEvents, ItemCategory> resetCooldown { get; }
}
