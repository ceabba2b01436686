/*
 * Gathers one weapon entity's identity, health, drive, heat, owner, transform, input, muzzle,
 * cooldown and effect components under one node ID, so engines can process them together.
 */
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
}
