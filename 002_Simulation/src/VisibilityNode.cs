using Svelto.ECS;

internal sealed class VisibilityNode : NodeWithID
{
    public ChunkState ownerComponent;
    public ActorInput itemDescriptorComponent;
    public ProjectileStats cooldownComponent;
    public IEnergyCostComponent energyComponent;
}
