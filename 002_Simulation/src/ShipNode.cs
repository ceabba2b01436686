/*
 * ECS node grouping twenty-four component references for one entity under its node ID; go by each
 * field's declared type, since several names differ from their types (Motion holds an
 * IdentityComponent, Damage holds DriveData).
 */
using Svelto.ECS;

internal sealed class ShipNode : NodeWithID
{
    public IdentityComponent Motion;
    public HealthComponent Bounds;
    public DriveData Damage;
    public bcc Bullets;
    public acj Armour;
    public dbf Burn;
    public ap Ammo;
    public amy Aim;
    public HealthComponent2 Cooldown;
    public cgr Crafting;
    public dut Durability;
    public bml Booster;
    public PositionComponent Cannon;
    public FaceChangeEvent Charge;
    public hc Health;
    public avh Hitbox;
    public doo Drone;
    public InputComponent Agility;
    public bxq Boost;
    public byz Battery;
    public my Mass;
    public can Canister;
    public cmf Camera;
    public CombatEntity Elevator;
}
