internal sealed class ItemDefinition
{
    public uint FeatureTotal;
}
