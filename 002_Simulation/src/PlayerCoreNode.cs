/*
 * Entity-system node exposing eight component references of one entity as public fields, with no
 * behaviour.
 */
using Svelto.ECS;

internal sealed class PlayerCoreNode : NodeWithID
{
    public PlayerCoreNode()
    {
    }

    public ChunkState identity;

    public HealthComponent movement;

    public ActorInput weapons;

    public Thrusters physics;

    public TriggerBody animation;

    public Cargo cargo;

    public Modules model;

    public Crew ownership;
}
