/*
 * ECS node that groups nineteen component references of one entity, filled by the framework and
 * read together through the entity's id.
 */
using Svelto.ECS;

internal sealed class VehicleNode: NodeWithID
{
	public MovementData Motor;

	public DriveData Animator;

	public ajc Camera;

	public cor Lights;

	public bkq Damage;

	public ei Fuel;

	public InputComponent4 Turret;

	public OwnerComponent Armor;

	public VisibilityComponent Sensor;

	public bfx Hinge;

	public cxh Thruster;

	public cfh Cooling;

	public cdd Wheels;

	public fp Ammo;

	public cyh Shield;

	public AudioComponent3 Radar;

	public StunStateComponent Lift;

	public mv Battery;

	public Simulation.IMachineStunComponent Stun;

	public VehicleNode()
	{
	}
}
