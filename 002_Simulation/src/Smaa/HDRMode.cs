/*
 * HDR handling choice. Auto is 0, so it is the default-initialized value.
 */
namespace Smaa
{
	public enum HDRMode
	{
		Auto,
		On,
		Off
	}
}
