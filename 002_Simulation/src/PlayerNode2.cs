using Svelto.ECS;

internal sealed class PlayerNode2 : NodeWithID
{
    public HealthComponent spj;
    public AudioView spk;
    public PrefabSource spl;
    public AudioComponent4 spm;
    public IAimTargetComponent spn;
    public ActorInput spo;
}
