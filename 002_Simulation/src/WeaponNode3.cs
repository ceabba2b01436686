using Svelto.ECS;

internal sealed class WeaponNode3:NodeWithID
{
    public IdentityComponent identity;
    public SensorComponent2 ammunition;
    public HealthComponent health;
    public DriveData drive;
    public WeaponDataComponent weaponData;
    public HeatComponent heat;
    public OwnerComponent owner;
    public TransformComponent transform;
    public VisibilityComponent visibility;
    public ActivationComponent activation;
    public CombatEntity combatEntity;
    public InputComponent input;
    public MuzzleComponent muzzle;
    public FaceChangeEvent cooldown;
    public ConfigComponent config;
    public EffectsComponent effects;
    public StateComponent state;

    public IdentityComponent acse { get { return identity; } }
    public HealthComponent acsg { get { return health; } }
    public DriveData acsh { get { return drive; } }
    public WeaponDataComponent acsi { get { return weaponData; } }
    public OwnerComponent acsk { get { return owner; } }
    public TransformComponent acsl { get { return transform; } }
    public VisibilityComponent acsm { get { return visibility; } }
    public ActivationComponent acsn { get { return activation; } }
    public CombatEntity acso { get { return combatEntity; } }
    public InputComponent acsp { get { return input; } }
    public ConfigComponent acss { get { return config; } }
    public EffectsComponent acst { get { return effects; } }
    public StateComponent acsu { get { return state; } }
}
