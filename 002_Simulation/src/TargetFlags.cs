/// <summary>
/// Immutable trio of flags, fixed by the constructor and exposed as readonly fields.
/// </summary>
internal struct TargetFlags
{
    public TargetFlags(bool isPrimary, bool isSecondary, bool isTertiary)
    {
        this.IsPrimary = isPrimary;
        this.IsSecondary = isSecondary;
        this.IsTertiary = isTertiary;
    }

    public readonly bool IsPrimary;

    public readonly bool IsSecondary;

    public readonly bool IsTertiary;
}
