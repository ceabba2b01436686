/// <summary>
/// Holds one process-wide mutable switch, enabled, which starts true.
/// </summary>
internal static class FeatureFlags
{
	internal static bool enabled = true;
}
