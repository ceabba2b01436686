/// <summary>
/// Immutable record of one weapon tier: unlock state, priority, charges, cooldown, duration, label
/// and rank, all set once in the constructor. The constructor's parameters come in a different
/// order from the fields.
/// </summary>
sealed class WeaponTierInfo
{
    public readonly int Tier;
    public readonly int Cooldown;
    public readonly int Duration;
    public readonly int Priority;
    public readonly int Charges;
    public readonly bool IsUnlocked;
    public readonly string Label;
    public readonly int Rank;

    public WeaponTierInfo(int tier, bool isUnlocked, int priority, int charges, int cooldown, int duration, string label, int rank)
    {
        Tier = tier;
        IsUnlocked = isUnlocked;
        Priority = priority;
        Charges = charges;
        Cooldown = cooldown;
        Duration = duration;
        Label = label;
        Rank = rank;
    }
}
