/*
 * Pairs a ChunkState with DamageStats under one entity id.
 */
using Svelto.ECS;

internal sealed class ComponentNode4 : NodeWithID
{
    public ChunkState StatusComponent;
    public DamageStats AmmoComponent;
}
