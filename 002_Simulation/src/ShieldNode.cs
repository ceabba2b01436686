/// <summary>
/// Node type with no fields of its own; it adds its type to ComponentNode5 and two more names for
/// ComponentNode5's fields.
/// </summary>
sealed class ShieldNode : ComponentNode5
{
    public HitEventSource hitComponent { get { return buffs; } }
    public PrefabSource positionComponent { get { return combat; } }
    public ImpactEvent shieldEventsComponent { get { return loot; } }
}
