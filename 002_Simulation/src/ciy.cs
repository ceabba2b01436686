using Svelto.ECS;

internal sealed class ciy : NodeWithID
{
    public StatsState acbr;
    public ChunkState acbm;
    public ActorInput acbn;
    public IItemActivatedSource acbq;
}
