/*
 * Groups the per-actor input, motion, stats, damage, aim, audio and projectile data under one node
 * ID, so engines that accept this node type can handle them together.
 */
using Svelto.ECS;

internal sealed class CharacterNode:NodeWithID
{
    public ActorInput input;
    public ConnectionData motor;
    public AttachmentData attachment;
    public ActorStats stats;
    public ActorStateComponent state;
    public DamageStats damage;
    public AimStats aim;
    public AudioComponent4 audio;
    public ProjectileStats projectile;
}
