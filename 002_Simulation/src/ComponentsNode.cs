/// <summary>
/// Bundles one reference per entity component into a Svelto node that engines receive as a single
/// object.
/// </summary>
internal sealed class ComponentsNode : Svelto.ECS.NodeWithID {

 public ChunkState ItemStorage;

 public Crew Shield;

 public ActorInput Movement;

 public AnimationComponent2 Animation;

 public AudioComponent2 Audio;

 public InventoryComponent2 Inventory;

 public StatsComponent2 Stats;

 public InputComponent2 Input;

 public NetworkComponent2 Network;

 public ComponentsNode() {
 }
}
