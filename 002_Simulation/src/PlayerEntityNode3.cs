/*
 * Groups eleven component references for one entity under a single id, so engines can reach all of
 * them through one node.
 */
using Svelto.ECS;

internal sealed class PlayerEntityNode3 : NodeWithID
{
    public Crew HullComponent;
    public AnimationComponent2 ArmorComponent;
    public EngineComponent2 EnginesComponent;
    public AudioComponent2 WeaponsComponent;
    public InventoryComponent2 ShieldComponent;
    public SensorComponent2 SensorComponent;
    public StatsComponent2 CargoComponent;
    public InputComponent2 PowerComponent;
    public WeaponDefinition CrewComponent;
    public ChunkState StatusComponent;
    public ActorInput InventoryComponent;
}
