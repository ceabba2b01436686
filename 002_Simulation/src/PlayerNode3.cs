internal sealed class PlayerNode3 : ComponentNode5
{
    public ICellChangeSource robotRotationEngineData;
    public PrefabSource worldInfoEngineData;
    public IMovementPlanComponent planEngineData;
    public ChunkState energyEngineData;
    public AttachmentData statsEngineData;
}
