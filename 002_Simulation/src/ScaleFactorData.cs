internal sealed class ScaleFactorData
{
    public float factor;
}
