/*
 * Groups the components a shield generator engine reads: position, health, input, generator
 * settings, team and attachment data.
 */
using Simulation;
using Svelto.ECS;

internal sealed class ShieldGeneratorNode : NodeWithID
{
    public ChunkState position;

    public HealthComponent health;

    public ActorInput input;

    public ShieldGeneratorComponent generator;

    public Crew team;

    public AttachmentData attachment;
}
