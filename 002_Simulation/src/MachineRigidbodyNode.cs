using Svelto.ECS;

internal sealed class MachineRigidbodyNode : NodeWithID
{
    public IRigidbodyHolder rigidbodyComponent;
    public MovementData ownerComponent;
}
