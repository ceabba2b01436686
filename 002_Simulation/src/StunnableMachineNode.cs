using Svelto.ECS;

internal sealed class StunnableMachineNode : NodeWithID
{
    public TeleportCamera teleportCamera;
}
