/// <summary>
/// Immutable pairing of a name and a FeatureToggle; Clone builds a new FeatureToggle with the same
/// Enabled and Priority values and keeps the same name string.
/// </summary>
internal sealed class NamedPosition
{
    public readonly string Name;
    public readonly FeatureToggle Position;

    public NamedPosition(string name, FeatureToggle position)
    {
        Name = name;
        Position = position;
    }

    public NamedPosition Clone()
    {
        return new NamedPosition(Name, new FeatureToggle(Position.Enabled, Position.Priority));
    }
}
