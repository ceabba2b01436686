internal struct StatUpdateDependency
{
    public uint firstValue;

    public uint secondValue;
}
