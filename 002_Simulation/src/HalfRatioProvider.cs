internal sealed class HalfRatioProvider : RatioProvider
{
    protected override float Ratio()
    {
        return 0.5f;
    }
}
