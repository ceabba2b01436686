/*
 * Bundles nine public component fields for one arena player into a node type derived from
 * NodeWithID; the constructor assigns none of them.
 */
using Svelto.ECS;

internal sealed class ArenaPlayerNode : NodeWithID
{
	public IdentityComponent Identity;

	public StatsComponent Stats;

	public InventoryComponent Inventory;

	public FaceChangeEvent Loadout;

	public HealthComponent2 Health;

	public PositionComponent Position;
    
	public InputComponent Ownership;

	public VisualComponent Visual;

	public NetworkComponent Network;

	public ArenaPlayerNode()
	{
	}
}
