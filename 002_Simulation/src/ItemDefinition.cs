internal sealed class ItemDefinition
{
    public uint FeatureTotal;

    public uint hph
    {
        get { return FeatureTotal; }
        set { FeatureTotal = value; }
    }
}
