/*
 * Entity-system node with no behaviour of its own: it exposes nineteen component references of one
 * player entity as public fields, which engines that accept this node type read and write through
 * it.
 */
using Svelto.ECS;

internal sealed class ExtendedPlayerNode : NodeWithID
{
    public ExtendedPlayerNode()
    {
    }

    public MovementData stats;
    public LoadoutComponent loadout;
    public DriveData inventory;
    public StatusComponent status;
    public AbilitiesComponent abilities;
    public VisionComponent vision;
    public CooldownComponent cooldowns;
    public TagsComponent tags;
    public TeamComponent team;
    public RespawnComponent respawn;
    public VisibilityComponent score;
    public BuffsComponent buffs;
    public EffectsComponent effects;
    public SensorsComponent sensors;
    public ShieldsComponent shields;
    public RadarComponent radar;
    public InputComponent energy;
    public AmmoComponent ammo;
    public LifecycleComponent lifecycle;
}
