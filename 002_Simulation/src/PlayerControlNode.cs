/*
 * ECS node that groups six component references of one entity, fetched together by its id.
 */
using Svelto.ECS;

internal sealed class PlayerControlNode: NodeWithID
{
	public ChunkState Transform;

	public ActorInput Physics;

	public CooldownEvents Weapon;

	public drs Health;

	public AttachmentData Inventory;

	public OwnerRef Input;

	public PlayerControlNode()
	{
	}
}
