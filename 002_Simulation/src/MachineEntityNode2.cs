/*
 * Bundles four public data fields onto a NodeWithID; no methods.
 */
using Svelto.ECS;

internal sealed class MachineEntityNode2 : NodeWithID
{
	public FireEventArgs ownership;
	public MovementData movement;
	public wa weapons;
	public bzu audio;
}
