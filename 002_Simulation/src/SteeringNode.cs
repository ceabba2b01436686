using Svelto.ECS;

internal sealed class SteeringNode : NodeWithID
{
    public ITrackTurnSource ajdu;
    public IMovementDirection ajdv;
    public ITrackTurnSource cubeDepletionModifierComponent;
}
