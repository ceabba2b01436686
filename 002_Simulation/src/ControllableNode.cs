/*
 * Node with an ID and three public component fields, of types ChunkState, ActivationEvent and
 * StatsState.
 */
using Svelto.ECS;

sealed class ControllableNode : NodeWithID
{
	public ControllableNode()
	{
	}

	public ChunkState      Health;
	public ActivationEvent Movement;
	public StatsState      Aim;
}
