internal sealed class ChatNode : Svelto.ECS.NodeWithID
{
    public ChunkState akor;
    public ActorInput akos;
    public ActorIdentity akoq;
}
