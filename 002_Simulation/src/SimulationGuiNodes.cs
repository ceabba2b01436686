/*
 * Declares entity types for the simulation GUI. A descriptor builds an ActorViewNode and a
 * ProfileNode2 from the given implementors, two node types group status, input, stun, control and
 * movement components, and an observable carries ItemDescriptor values.
 */
using Svelto.ECS;
using Svelto.Observer;

sealed class PauseMenuEntityDescriptor : EntityDescriptor
{
	static readonly INodeBuilder[] nodesToBuild = { new NodeBuilder<ActorViewNode>(),new NodeBuilder<ProfileNode2>() };

	public PauseMenuEntityDescriptor(params object[] implementors) : base(nodesToBuild, implementors)
	{
	}
}
sealed class SimulationStateNode : NodeWithID
{
    public SimulationStatus statusComponent;
    public ActorInput       pathComponent;
    public SimulationStateNode()
    {
    }
}

sealed class MachineStunNode : NodeWithID
{
    public Simulation.IMachineStunComponent stunComponent;
    public ControlState     positionComponent;
    public MovementData
                            movementComponent;

    public MachineStunNode()
    {
    }
}

sealed class ItemObservable : Observable<ItemDescriptor>
{
    public ItemObservable()
    {
    }
}
