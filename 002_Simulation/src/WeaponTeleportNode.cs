using Svelto.ECS;

internal sealed class WeaponTeleportNode : NodeWithID
{
    public ActorInput mnv;
    public MeshProvider mnu;
}
