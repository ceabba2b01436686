using Svelto.ECS;

internal sealed class SpawnNode2 : NodeWithID
{
    public AimStats anaa;
    public cbt anab;
    public dci anac;
    public HealthComponent anad;
    public IWeaponRotationShotState anae;
    public IHealthSource anaf;
    public ChunkState anag;
    public ConnectionData amzz;
    public ActorInput amzy;
}
