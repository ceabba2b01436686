/// <summary>
/// Component node carrying a single DamageCurve configuration value.
/// </summary>
internal sealed class ConfigHolder : ComponentNode5
{
    public DamageCurve Config;
}
