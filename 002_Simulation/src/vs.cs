using Svelto.ECS;

internal sealed class vs : NodeWithID
{
    public ActorInput kgb;
    public WeaponDefinition kgc;
    public ti kgd;
}
