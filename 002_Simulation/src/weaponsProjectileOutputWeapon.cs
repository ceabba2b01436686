using Svelto.ECS;

internal sealed class weaponsProjectileOutputWeapon : NodeWithID
{
    public ShieldData weaponsProjectileOutput;
    public AudioView weaponsProjectileState;
    public DamageStats weaponsOutputAngles;
    public ActorInput weaponItem;
    public IHitCostComponent weaponsConfig;
}
