using Svelto.ECS;

internal sealed class ShieldNode2 : NodeWithID
{
    public ChunkState Owner;
    public ConnectionData Weapon;
    public DamageStats Damage;
}
