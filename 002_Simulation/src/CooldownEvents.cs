using Svelto.ECS.Legacy;

internal interface CooldownEvents
{
    Dispatcher<CooldownEvents, int> startCooldown { get; }
    Dispatcher<CooldownEvents, ItemCategory> cooldownStillActive { get; }
    Dispatcher<CooldownEvents, ItemCategory> notEnoughPower { get; }
    Dispatcher<CooldownEvents, ItemCategory> resetCooldown { get; }

    Dispatcher<CooldownEvents, int> GetStateAdded() { return startCooldown; }
    Dispatcher<CooldownEvents, ItemCategory> GetRechargeStarted() { return cooldownStillActive; }
    Dispatcher<CooldownEvents, ItemCategory> GetRechargeComplete() { return resetCooldown; }
    Dispatcher<CooldownEvents, ItemCategory> GetReloadRequested() { return notEnoughPower; }
    Dispatcher<CooldownEvents, ItemCategory> GetOnCooldown() { return cooldownStillActive; }
    Dispatcher<CooldownEvents, ItemCategory> GetOnCancel() { return notEnoughPower; }
}
