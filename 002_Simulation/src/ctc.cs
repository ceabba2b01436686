using Svelto.ECS;

internal sealed class ctc : NodeWithID
{
    public ChunkState aexh;
    public Crew aexi;
    public ActorInput aexj;
    public AnimationComponent2 aexk;
    public AudioComponent2 aexl;
    public InventoryComponent2 aexm;
    public SoundComponent aexn;
    public StatsComponent2 aexo;
    public InputComponent2 aexp;
    public IDeathBloodEffectComponent aexq;
}
