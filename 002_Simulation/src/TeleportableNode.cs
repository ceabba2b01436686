using Svelto.ECS;

internal sealed class TeleportableNode : NodeWithID
{
    public ChunkState ownerComponent;
    public ModelView teleportComponent;
    public PlayerComponent rigidbodyComponent;
    public MeshProvider teleportSettings;
}
