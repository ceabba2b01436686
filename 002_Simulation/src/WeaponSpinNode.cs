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

	public ChunkState targetSpinningComponent { get { return ChunkData; } }

	public IHealthSource vehicle { get { return HealthSource; } }

	public ActorIdentity spinStateComponent { get { return Identity; } }

	public Simulation.Hardware.Weapons.IWeaponSpinEventComponent engineData { get { return SpinEvents; } }

	public AttachmentData vehicleSpeedDrainSpeedComponent { get { return Attachment; } }
}
