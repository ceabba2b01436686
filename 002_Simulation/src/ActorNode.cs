/// <summary>
/// Entity node bundling an actor's identity, stats, input, pose, effects and owner reference.
/// </summary>
internal sealed class ActorNode : Svelto.ECS.NodeWithID
{
    public ActorIdentity Identity;
    public ActorStats Stats;
    public ActorInput Input;
    public ChunkState Pose;
    public AttachmentData Effects;
    public OwnerRef Owner;
}
