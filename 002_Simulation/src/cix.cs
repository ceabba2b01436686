using Svelto.ECS;

internal sealed class cix : NodeWithID
{
    public Crew acba;
    public Cargo acbb;
    public ChunkState acbc;
    public HealthComponent acbd;
    public SoundComponent acbe;
    public AnimationComponent2 acbf;
    public StatsComponent2 acbg;
    public AudioComponent2 acbh;
    public ICannonAudioComponent acbi;
    public ICannonAudioComponent acbj;
    public ICannonAudioComponent acay;
    public ActorInput acbk;
    public ITeslaBladesComponent acbl;
    public Thrusters acaz;
}
