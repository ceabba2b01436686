/*
 * Entity node giving engines a weapon's spin stats and spin events, together with its chunk,
 * health, owner, identity and attachment components.
 */
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class WeaponSpinNode : Svelto.ECS.NodeWithID
{
	public Simulation.Hardware.Weapons.IWeaponSpinStatsComponent SpinStats;

	public Simulation.Hardware.Weapons.IWeaponSpinEventComponent SpinEvents;

	public ChunkState ChunkData;

	public IHealthSource HealthSource;

	public OwnerRef SpeedData;

	public ActorIdentity Identity;

	public AttachmentData Attachment;
}
