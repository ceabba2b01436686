/*
 * ECS node grouping a vehicle's component references under the ID from NodeWithID.
 */
using Svelto.ECS;

internal sealed class VehicleNode6 : NodeWithID
{
	public ChunkState Stats;
	public Engine Movement;
	public IHealthSource Firing;
	public ActorInput Aim;
	public cpx Loadout;
	public cfk Physics;
}
