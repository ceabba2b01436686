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

    public ChunkState ankf { get { return position; } }

    public ActorInput ankh { get { return input; } }

    public ShieldGeneratorComponent anki { get { return generator; } }
}
