/*
 * Entity node that holds twelve component references for one entity and derives from NodeWithID;
 * engines read the components through these public fields.
 */
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.ECS;

internal sealed class MechanicalNode : Svelto.ECS.NodeWithID
{
	public Engine MovementData;

	public ChunkState RotationData;

	public DriveData LegData;

	public HealthComponent HealthData;

	public TurretTransforms GroundData;

	public BalanceComponent BalanceData;

	public PrefabSource PrefabData;

	public StabilityComponent StabilityData;

	public SuspensionComponent SuspensionData;

	public Sensors ThrustData;

	public ImpactEvent DampingData;

	public InputComponent MountData;
}
