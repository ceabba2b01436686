/*
 * Declares three ECS node types, each derived from NodeWithID, that bundle public component fields
 * for one entity so engines can reach them together.
 */
using Svelto.ECS;

sealed class PlayerEntityNode : NodeWithID
{
    public ChunkState physics;
    public ActorIdentity input;
    public ActorInput view;
}

sealed class BattleEntityNode : NodeWithID
{
    public Crew stats;
    public ChunkState physics;
    public ActorInput view;
    public AnimationComponent2 weapons;
    public AudioComponent2 health;
    public InventoryComponent2 effects;
    public SoundComponent audio;
    public StatsComponent2 camera;
    public InputComponent2 animation;
}

sealed class LobbyNode : NodeWithID
{
    public SessionComponent session;
}
