/// <summary>
/// ComponentNode5 with one added ExtraData field.
/// </summary>
internal sealed class ExtendedNode : ComponentNode5
{
    public ExtraData extraData;
}
