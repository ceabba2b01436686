using Svelto.ECS;

internal sealed class MachineStateNode : NodeWithID
{
}
