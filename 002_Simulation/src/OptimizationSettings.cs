/*
 * Wraps the visibility optimization settings in a single field.
 */
using Simulation;

internal sealed class OptimizationSettings
{
	public OptimizationsOnVisibilitySettings VisibilitySettings;
}
