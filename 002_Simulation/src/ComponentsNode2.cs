/*
 * Entity node that exposes seven components of one entity, addressable through the id inherited
 * from NodeWithID.
 */
using Svelto.ECS;

internal sealed class ComponentsNode2 : NodeWithID
{
	public ChunkState health;
	public ShieldState shield;
	public PrefabSource weapons;
	public TurretAimState stats;
	public AudioComponent4 abilities;
	public ActorIdentity movement;
	public Thrusters equipment;
}
