/*
 * Node that bundles actor input, chunk health, thrusters and an ahk config under one entity id.
 */
using Svelto.ECS;

internal sealed class ComponentNode3 : NodeWithID
{
	public ActorInput machineState;

	public ChunkState health;

	public Thrusters thrusters;

	public ahk config;
}
