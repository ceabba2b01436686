using Svelto.ECS;

internal sealed class InterventionNode : NodeWithID
{
    public ActorInput Weapon;
    public ChunkState Owner;
    public IEnergyCostComponent Energy;
    public ICooldownDurationComponent Cooldown;
    public IBlockedStateComponent State;
    public IActiveStatusComponent Status;
    public ActivationEvent Dispatcher;
    public CooldownEvents Events;
}
