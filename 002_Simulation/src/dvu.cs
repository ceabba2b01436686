using Svelto.ECS;

internal sealed class dvu : NodeWithID
{
    public cgj amyj;
    public ProjectileMotion amyk;
    public HealthComponent amyi;
    public LaunchTimer amym;
    public AmmoComponent amyl;
}
