using Svelto.ECS;

/// <summary>
/// A plain set of ship subsystem references for the node's entity. It holds no logic, and several
/// field names differ from their types.
/// </summary>
internal sealed class ShipNode2 : NodeWithID
{
    public HealthComponent Hull;
    public Engine Engine;
    public Weapons2 Weapons;
    public ChunkState Shields;
    public Sensors Sensors;
    public DamageStats Power;
    public Thrusters Thrusters;
    public Cargo Cargo;
    public ActorInput Targeting;
    public IHealthSource Navigation;
    public Crew Crew;
    public Modules Modules;
    public AttachmentData Reactor;
    public ActorIdentity Communication;
}
