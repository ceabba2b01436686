/*
 * Edge detection methods numbered from Luma (1), so a default-initialized value of 0 matches none
 * of them.
 */
namespace Smaa
{
	public enum EdgeDetectionMethod
	{
		Luma = 1,
		Color,
		Depth
	}
}
