internal sealed class DroneNode : ComponentNode5
{
    public ICellChangeSource ldk;
    public PrefabSource lcv;
    public IForwardTransformComponent lcw;
    public IAnimatorComponent mso;
    public IMovementPlanComponent ldj;
    public ChunkState lda;
    public AttachmentData ldg;
}
