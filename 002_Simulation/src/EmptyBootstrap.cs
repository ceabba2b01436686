/// <summary>
/// Has no fields or behaviour beyond its empty parameterless constructor.
/// </summary>
internal sealed class EmptyBootstrap
{
    public EmptyBootstrap()
    {
    }
}
