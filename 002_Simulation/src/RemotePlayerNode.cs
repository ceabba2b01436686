/*
 * Entity-system node with no behaviour: eighteen public fields hold component references of one
 * entity, and engines accepting this node type reach the entity's components through them.
 */
using Svelto.ECS;

internal sealed class RemotePlayerNode : NodeWithID
{
    public RemotePlayerNode()
    {
    }

    public IHealthSource roster;

    public ChunkState presence;

    public ActorInput transform;

    public Engine animator;

    public PrefabSource audio;

    public TurretTransforms chat;

    public INanoBeamHolder emotes;

    public IWeaponAudioSource clan;

    public AudioComponent4 voice;

    public IBeamPrefabSource ping;

    public RankComponent rank;

    public AnimationComponent2 avatar;

    public InventoryComponent2 lobby;

    public SettingsComponent settings;

    public Crew controller;

    public OwnerRef trail;

    public FootprintComponent footprint;

    public ActorIdentity badge;
}
