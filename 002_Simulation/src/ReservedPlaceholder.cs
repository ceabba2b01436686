/// <summary>
/// Empty class with a parameterless constructor and no fields or behaviour.
/// </summary>
internal sealed class ReservedPlaceholder
{
    public ReservedPlaceholder()
    {
    }
}
