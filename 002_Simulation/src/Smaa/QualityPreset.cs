/*
 * Quality presets Low to Ultra, with Custom last at 4.
 */
namespace Smaa
{
	public enum QualityPreset
	{
		Low,
		Medium,
		High,
		Ultra,
		Custom
	}
}
