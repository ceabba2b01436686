/*
 * Groups position, shield state, input and emitter settings for shield emitter entities.
 */
using Svelto.ECS;

internal sealed class ShieldEmitterNode : NodeWithID
{
    public ChunkState position;

    public ShieldStateComponent state;

    public ActorInput input;

    public EmitterSettings emitterSettings;
}
