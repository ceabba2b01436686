/*
 * Node with id that groups five component references, from identity data to collision data.
 */
using Svelto.ECS;

internal sealed class EquipmentNode : NodeWithID
{
    public IdentityComponent mesh;
    public FaceChangeEvent sound;
    public AnimatorData animator;
    public StatsComponent renderer;
    public CollisionData collision;
}
